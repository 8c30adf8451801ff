// PixelateEffect: samples the input in square blocks of Pixelation by Pixelation pixels, each
// block taking the colour at its centre; 1 is the smallest block and leaves the picture as it is.
// Compiled with fxc /T ps_3_0 /E main into Resources/PixelateEffect.ps (ddx and ddy give the
// size of one pixel).

sampler2D input : register(s0);
float pixelation : register(c0);

float4 main(float2 uv : TEXCOORD) : COLOR
{
    float2 pixel = float2(abs(ddx(uv).x), abs(ddy(uv).y));
    float2 block = pixel * max(pixelation, 1);
    return tex2D(input, (floor(uv / block) + 0.5) * block);
}
