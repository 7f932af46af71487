/// <summary>
/// Names the easing curves, from a step through linear and sine to polynomial orders up to quintic.
/// </summary>
public enum EasingType
{
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic
}
