/// <summary>
/// Language codes stored in CSGameManager.Localize; CSStartMenu.Localize switches on the same values.
/// </summary>
public class EnmLocalize
{
	public const int Chinese = 0;
	public const int English = 1;
	public const int SimplifiedChinese = 2;
}
