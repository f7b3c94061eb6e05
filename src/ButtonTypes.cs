/// <summary>
/// Previous and Next button kinds, with NotDefined as the zero default.
/// </summary>
public enum ButtonTypes
{
    NotDefined = 0,
    Previous = 1,
    Next = 2,
}
