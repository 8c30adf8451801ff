// CRTEffect: curves the picture like a CRT screen. Each point is pushed outwards by the square of
// its distance from the centre along the other axis, divided by DistortionScale, so a larger
// DistortionScale curves less. CrtScale sizes the screen (1, 1 fills the element). Outside the
// curved screen is transparent.
// Compiled with fxc /T ps_2_0 /E main into Resources/CRTEffect.ps.

sampler2D input : register(s0);
float2 distortionScale : register(c0);
float2 crtScale : register(c1);

float4 main(float2 uv : TEXCOORD) : COLOR
{
    float2 c = (uv * 2 - 1) / crtScale;
    float2 offset = c.yx / distortionScale;
    c += c * offset * offset;
    float2 p = c * 0.5 + 0.5;

    if (any(p < 0) || any(p > 1))
        return float4(0, 0, 0, 0);
    return tex2D(input, p);
}
