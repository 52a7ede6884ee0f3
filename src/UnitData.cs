using System;


/// <summary>
/// ユーザーが扱うユニット1体分の性能。UnitBaseData のマスター値をコピーして作る。
/// Values are copied into new HackProof objects with their own tag, so a scene may overwrite
/// walk_speed or weight with Set without touching the master table.
/// </summary>
public class UnitData {
	/// <summary>
	/// Tag shared by every HackProof value of every UnitData.
	/// </summary>
	private const string HACKPROOF_KEY = "UnitData";

	/** ユニットID(0オリジン) */
	public int		id;
	/** 種別(0オリジン、UnitBaseData.KIND_*) */
	public int		kind;
	public int		group_id;
	public HackProofInt		attack_type;
	public HackProofInt		cost;
	public HackProofFloat	reproduct_speed;
	public HackProofFloat	walk_speed;
	public HackProofFloat	weight;
	public HackProofFloat	attack_speed;
	public HackProofInt		move_type;
	public HackProofFloat	max_hp;
	public float	walk_anime_speed;
	public float	stance_anime_speed;
	public float	attack_anime_speed;

	/// <summary>
	/// Builds the unit from UnitBaseData.Get(kind, unitId), both zero-based. A unit missing from
	/// the master data keeps the asked id and kind, with every value 0.
	/// </summary>
	public UnitData(int unitId, int kind) {
		UnitBaseData.Data data = UnitBaseData.Get(kind, unitId);

		this.id					= unitId;
		this.kind				= kind;
		this.group_id			= data.group_id;
		this.attack_type		= CopyInt(data.attack_type);
		this.cost				= CopyInt(data.cost);
		this.reproduct_speed	= CopyFloat(data.reproduct_speed);
		this.walk_speed			= CopyFloat(data.walk_speed);
		this.weight				= CopyFloat(data.weight);
		this.attack_speed		= CopyFloat(data.attack_speed);
		this.move_type			= CopyInt(data.move_type);
		this.max_hp				= CopyFloat(data.max_hp);
		this.walk_anime_speed	= data.walk_anime_speed;
		this.stance_anime_speed	= data.stance_anime_speed;
		this.attack_anime_speed	= data.attack_anime_speed;
	}

	/// <summary>
	/// Reads the master value with Get, so a tampered master table throws here.
	/// </summary>
	private static HackProofInt CopyInt(HackProofInt iValue) {
		return new HackProofInt(iValue == null ? 0 : iValue.Get(), HACKPROOF_KEY);
	}

	private static HackProofFloat CopyFloat(HackProofFloat iValue) {
		return new HackProofFloat(iValue == null ? 0f : iValue.Get(), HACKPROOF_KEY);
	}
}
