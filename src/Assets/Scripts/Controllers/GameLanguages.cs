/// <summary>
/// The two game languages; Russian is 0, the default DigoLife reads.
/// </summary>
public enum GameLanguages
{
    Russian,
    English
}
