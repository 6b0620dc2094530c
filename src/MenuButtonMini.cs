/// <summary>
/// A small menu button; it touches as MenuButton does.
/// </summary>
public class MenuButtonMini : MenuButton
{
}
