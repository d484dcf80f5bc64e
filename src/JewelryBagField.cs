/// <summary>
/// A gem pack on the draw page: m_count pieces drawn with DB_Jewelry.CardDrawer.
/// </summary>
public class JewelryBagField : BagField {
}
