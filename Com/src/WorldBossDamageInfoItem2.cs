
/// <summary>
/// One row of a world boss damage ranking: setup fills the rank, name and damage-share labels from
/// a damage entry and records its clazz, while setBlank shows an empty placeholder row.
/// </summary>
public sealed class WorldBossDamageInfoItem2 : NGUIExtraSubWidget {

	// public instance variables
	public UILabel rankLab;
	public UILabel nameLab;
	public UILabel damageLab;
	public int clazz = -1;



	// inherited optional method overrides

	protected override void initialize() {
		base.initialize ();

		// Labels already assigned are kept; only missing ones are looked up by child name.
		if( rankLab == null) rankLab = getChildControl<UILabel> ("lab_rank");
		if( nameLab == null) nameLab = getChildControl<UILabel> ("lab_name");
		if( damageLab == null) damageLab = getChildControl<UILabel> ("lab_damage");

		clazz = -1;
	}

	protected override void starting() {
		base.starting ();

	}

	protected override void terminate() {
		base.terminate ();
	}



	// public methods

	public void setup( int idx, Com.BradeRio.MoeOfLegends.GameServer.Protocol.WorldBossDamageInfo damageInfo, float maxHP, bool isSelf = false) {
		if( damageInfo == null) return;

		if( isSelf) {
			// For the own entry, e.g. idx 4 shows "5" and idx 12 shows "10+".
			rankLab.text = (idx <= 10)? (idx + 1).ToString(): "10+";
		} else {
			// Indexes 0 to 2 get no rank text.
			rankLab.text = (idx >= 3)? (idx + 1).ToString(): string.Empty;
		}

		// The name gets a different colour when it matches the current hero's role name.
		nameLab.text = string.Format( (MoeOfLegends.Util.gameMan.hero.roleName == damageInfo.RoleName)? "[ff770d]{0}[-]": "[ffd629]{0}[-]", damageInfo.RoleName);

		// Damage 2500 against maxHP 10000 shows "25.00%".
		damageLab.text = string.Format( "{0:F2}%", damageInfo.Damage / maxHP * 100);

		clazz = damageInfo.Clazz;
	}

	public void setBlank( int idx) {
		rankLab.text = (idx >= 3)? (idx + 1).ToString(): string.Empty;

		nameLab.text = string.Empty;

		damageLab.text = "--";
	}

}
