// RotateEffect: turns the picture about the vertical axis by RotationAmountX degrees and about the
// horizontal axis by RotationAmountY degrees, both axes passing through the point
// (RotationOriginX, RotationOriginY) given as a fraction of the size (0, 0 is the top left). It is
// seen in perspective from a distance of twice the picture's size; outside it is transparent.
// Compiled with fxc /T ps_3_0 /E main into Resources/RotateEffect.ps.

sampler2D input : register(s0);
float rotationAmountX : register(c0);
float rotationAmountY : register(c1);
float rotationOriginX : register(c2);
float rotationOriginY : register(c3);

static const float Distance = 2.0;

float4 main(float2 uv : TEXCOORD) : COLOR
{
    float2 origin = float2(rotationOriginX, rotationOriginY);
    float sa, ca, sb, cb;
    sincos(radians(rotationAmountX), sa, ca);
    sincos(radians(rotationAmountY), sb, cb);

    // Turned about the horizontal axis first, then about the vertical one.
    float3x3 rotation = { ca, sa * sb, sa * cb,
                          0,  cb,      -sb,
                          -sa, ca * sb, ca * cb };
    float3 normal = float3(rotation._13, rotation._23, rotation._33);

    // The ray from the eye through this screen point meets the turned picture at t.
    float3 eye = float3(0, 0, -Distance);
    float3 direction = float3(uv - origin, Distance);
    float t = normal.z * Distance / dot(normal, direction);
    float3 hit = eye + t * direction;
    float2 p = mul(hit, rotation).xy + origin;

    if (t <= 0 || any(p < 0) || any(p > 1))
        return float4(0, 0, 0, 0);
    return tex2D(input, p);
}
