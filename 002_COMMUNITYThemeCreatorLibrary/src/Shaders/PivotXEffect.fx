// PivotXEffect: turns the picture about its vertical centre line, seen in perspective from a
// distance of twice its size. PivotAmountX is the angle in degrees; 0 leaves the picture unchanged.
// Compiled with fxc /T ps_2_0 /E main into Resources/PivotXEffect.ps.

sampler2D input : register(s0);
float pivotAmountX : register(c0);

static const float Distance = 2.0;

float4 main(float2 uv : TEXCOORD) : COLOR
{
    float2 s = uv - 0.5;
    float sn, cs;
    sincos(radians(pivotAmountX), sn, cs);

    // Screen x = x cos / (1 + x sin / Distance), solved for the picture's own x and y.
    float denominator = Distance * cs - s.x * sn;
    float x = s.x * Distance / denominator;
    float y = s.y * (Distance + x * sn) / Distance;
    float2 p = float2(x, y) + 0.5;

    if (denominator <= 0 || any(p < 0) || any(p > 1))
        return float4(0, 0, 0, 0);
    return tex2D(input, p);
}
