/// <summary>
/// Declares platform calls for ads, voting and sharing the game.
/// </summary>
public interface WinPhoneInterface
{
    void Admob(bool isBanner, bool isVisible);
    void VoteMe();
    void ShareGame();
}
