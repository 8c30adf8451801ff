// MonochromeEffect: the input's luminance tinted by FilterColor, with the input's alpha kept.
// Compiled with fxc /T ps_2_0 /E main into Resources/MonochromeEffect.ps.

sampler2D input : register(s0);
float4 filterColor : register(c0);

float4 main(float2 uv : TEXCOORD) : COLOR
{
    float4 color = tex2D(input, uv);
    float luminance = dot(color.rgb, float3(0.299, 0.587, 0.114));
    return float4(luminance * filterColor.rgb, color.a);
}
