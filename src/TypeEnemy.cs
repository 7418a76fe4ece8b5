/// <summary>
/// Enemy kinds: Enemy1 walks, Enemy2 walks and becomes a shell, Enemy3 hops, Enemy4 flies and shoots.
/// </summary>
public enum TypeEnemy
{
	Enemy1,
	Enemy2,
	Enemy3,
	Enemy4
}
