namespace TELTATRO.WpfKit.Css
{
    /// <summary>
    /// A view whose data context its host supplies.
    /// </summary>
    public interface IDataContextProvider
    {
        object DataContext { get; set; }
    }
}
