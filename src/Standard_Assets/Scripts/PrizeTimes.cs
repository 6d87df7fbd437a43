/// <summary>
/// Three values; Second5 is first and so the default value.
/// </summary>
public enum PrizeTimes
{
    Second5,
    Second15,
    Second30
}
