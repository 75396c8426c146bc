/// <summary>
/// One store item. productID is what StorePanelUI passes to RequestBuy.
/// </summary>
public struct ItemData
{
	public int priece;
	public int num;
	public string Desc;
	public string image;
	public string productID;
}
