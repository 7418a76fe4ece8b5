/// <summary>
/// What an Item_Coin_Controller moves: a popped coin or a floating score text.
/// </summary>
public enum TypeItem
{
	coin,
	text
}
