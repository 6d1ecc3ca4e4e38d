/// <summary>
/// The page's way into the database: one DBManager that serves every call of the page.
/// </summary>
public class AccessDB
{
    public readonly DBManager dbManager = new DBManager();
}
