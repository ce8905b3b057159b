/// <summary>
/// The itemType of an item proto, a byte: what using the item does. The shop and the bag show
/// types 1 to 4 as food, ill, cloth and other (CTableEnum's ItemType).
/// </summary>
public enum ItemBagType : byte
{
    ItemBag_MainAction = 1,     // food: the cat plays the eat action
    ItemBag_Medicine = 2,       // cures an ill cat
    ItemBag_Appearance = 3,     // clothes: param1 is the skin's miaoid
    ItemBag_PlayMaterial = 4,
    ItemBag_Resurrection = 5,   // revives a weak cat
}
