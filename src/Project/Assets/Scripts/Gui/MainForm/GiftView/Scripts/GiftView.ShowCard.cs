public partial class GiftView
{
    /// <summary>
    /// Shows a scratch card's type, PIN and serial in one message, one per line.
    /// </summary>
    public void ShowCard(MobileCardModel model)
    {
        UIManager.Instance.ShowMessage("Loại thẻ cào: " + model.type + "\nPin: " + model.pin + "\nSerial: " + model.seri);
    }
}
