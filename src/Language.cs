/// <summary>
/// The languages the text tables can be written in.
/// </summary>
public class Language
{
	public enum Type
	{
		en_US,
		ko_KR,
	}
}
