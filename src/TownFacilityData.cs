
/// <summary>
/// Town facility master data. Only its nested TownData type is referenced (a using alias).
/// </summary>
public class TownFacilityData {
	public class TownData {
	}
}
