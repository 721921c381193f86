namespace Web.ContentServices
{
    /// <summary>
    /// How a paged table is laid out in the admin views.
    /// </summary>
    public enum TableType
    {
        Card,
        Table
    }
}
