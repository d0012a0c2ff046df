namespace IS.DaldeNia.BLL.Common.Interfaces
{
    /// <summary>
    /// Supplies the image size limit used when validating uploads.
    /// </summary>
    public interface IImageMaxSizeProvider
    {
        /// <summary>
        /// Максимально допустимый размер изображения (в байтах)
        /// </summary>
        long GetImageMaxSize();
    }
}
