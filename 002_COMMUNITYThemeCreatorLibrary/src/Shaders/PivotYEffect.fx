// PivotYEffect: turns the picture about its horizontal centre line, seen in perspective from a
// distance of twice its size. PivotAmountY is the angle in degrees; 0 leaves the picture unchanged.
// Compiled with fxc /T ps_2_0 /E main into Resources/PivotYEffect.ps.

sampler2D input : register(s0);
float pivotAmountY : register(c1);

static const float Distance = 2.0;

float4 main(float2 uv : TEXCOORD) : COLOR
{
    float2 s = uv - 0.5;
    float sn, cs;
    sincos(radians(pivotAmountY), sn, cs);

    // Screen y = y cos / (1 + y sin / Distance), solved for the picture's own y and x.
    float denominator = Distance * cs - s.y * sn;
    float y = s.y * Distance / denominator;
    float x = s.x * (Distance + y * sn) / Distance;
    float2 p = float2(x, y) + 0.5;

    if (denominator <= 0 || any(p < 0) || any(p > 1))
        return float4(0, 0, 0, 0);
    return tex2D(input, p);
}
