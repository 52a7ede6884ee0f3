/// <summary>
/// マスターデータ読込みラッパー
/// </summary>
public interface IMasterData
{
    /// <summary>
    /// GetName returns the name that identifies this data set.
    /// </summary>
    string GetName();
    void LoadLocalData();
    /// <summary>
    /// Receives the raw JSON text; parsing is left to each implementation.
    /// </summary>
    void LoadFromJSON(string iJSONStrings);
    void Delete();
}
