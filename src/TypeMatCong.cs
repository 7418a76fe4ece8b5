/// <summary>
/// Pipe entry: Ngang goes in sideways, Doc goes in downwards.
/// </summary>
public enum TypeMatCong
{
	Ngang,
	Doc
}
