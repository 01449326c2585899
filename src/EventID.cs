/// <summary>
/// Event identifiers; GuideController posts NeedGuide and listens for GuideDone.
/// </summary>
public enum EventID
{
    None = 0,
    NeedGuide = 1,
    GuideDone = 2,
}
