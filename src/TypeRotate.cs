/// <summary>
/// ShieldRotate's speed: RotateL turns slowly, RotateR fast.
/// </summary>
public enum TypeRotate
{
	RotateL,
	RotateR
}
