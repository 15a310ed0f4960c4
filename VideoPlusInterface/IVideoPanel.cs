namespace VideoPlusInterface
{
    /// <summary>
    /// A panel that shows one camera's video; the provider closes it when its connection logs out.
    /// </summary>
    public interface IVideoPanel
    {
        void Close();
    }
}
