/// <summary>
/// Shared button name strings, held as static fields that any code can reassign.
/// </summary>
public class NameButtonFaceSceneBegin
{
    public static string btnScreenShot = "btnScreenShot";
    public static string btnInvite = "btnInvite";
    public static string btnGift = "btnGift";
    public static string btnGiftYes = "btnGiftYes";
    public static string btnGiftNo = "btnGiftNo";
}
