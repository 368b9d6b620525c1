namespace PDFCreatorService
{
    /// <summary>
    /// CryptoProgressCallBack delegate
    /// </summary>
    public delegate void CryptoProgressCallBack(int min,int max, int value);
}
