/*
 * Serializes mob hero rows as a ScriptableObject list so they can be saved as an asset and read
 * back into MobHeroConf. setInfoList builds one nested Info per conf row.
 * MobHeroConf.loadFromAsset calls toConf on each stored entry to rebuild its id map. Every field
 * copies across unchanged except HP, which is a double here and a long in MobHeroConf.Info.
 */
using UnityEngine;
using System.Collections.Generic;



public class MobHeroAsset : ScriptableObject {
	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends to infoList without clearing it, so a second call with the same rows stores them
	/// twice, and loadFromAsset then writes each id twice, keeping the later copy. A null array
	/// throws in the foreach.
	/// </summary>
	public void setInfoList(MobHeroConf.Info[] infoList) {
		foreach (MobHeroConf.Info info in infoList) {
			Info newInfo = new Info(info);
			this.infoList.Add(newInfo);
		}
	}

	[System.Serializable]
	public class Info {
		public int id;
		public string name;
		public int clazz;
		public int type;
		public string iconFilename;
		public string iconSpriteName;
		public int level;
		public int initMP;
		public int resId;
		public int normalSkillId;
		public int specialSkillId;
		public int passiveSkillId;
		public int leaderSkillId;
		public int physicalDamage;
		public int physicalDefense;
		public int magicalDamage;
		public int magicalDefense;
		public int critRating;
		public int parryRating;
		/// <summary>
		/// Kept as double while the conf side uses long; see the conversions in the constructor and
		/// toConf.
		/// </summary>
		public double HP;
		public int initBuffId1;
		public float initBuffSecs1;
		public int initBuffId2;
		public float initBuffSecs2;
		public int canStun;
		public int triggerSkill1Cond;
		public int triggerSkill1Param1;
		public int triggerSkill1Param2;
		public int triggerSkill1Id;
		public int triggerSkill2Cond;
		public int triggerSkill2Param1;
		public int triggerSkill2Param2;
		public int triggerSkill2Id;
		public int triggerSkill3Cond;
		public int triggerSkill3Param1;
		public int triggerSkill3Param2;
		public int triggerSkill3Id;

		/// <summary>
		/// Copies all 37 fields; the two strings are assigned by reference.
		/// </summary>
		public Info(MobHeroConf.Info info) {
			id = info.id;
			name = info.name;
			clazz = info.clazz;
			type = info.type;
			iconFilename = info.iconFilename;
			iconSpriteName = info.iconSpriteName;
			level = info.level;
			initMP = info.initMP;
			resId = info.resId;
			normalSkillId = info.normalSkillId;
			specialSkillId = info.specialSkillId;
			passiveSkillId = info.passiveSkillId;
			leaderSkillId = info.leaderSkillId;
			physicalDamage = info.physicalDamage;
			physicalDefense = info.physicalDefense;
			magicalDamage = info.magicalDamage;
			magicalDefense = info.magicalDefense;
			critRating = info.critRating;
			parryRating = info.parryRating;
			// The long HP converts implicitly to double; magnitudes above 2^53 round to the
			// nearest double, so 9007199254740993 is stored as 9007199254740992.
			HP = info.HP;
			initBuffId1 = info.initBuffId1;
			initBuffSecs1 = info.initBuffSecs1;
			initBuffId2 = info.initBuffId2;
			initBuffSecs2 = info.initBuffSecs2;
			canStun = info.canStun;
			triggerSkill1Cond = info.triggerSkill1Cond;
			triggerSkill1Param1 = info.triggerSkill1Param1;
			triggerSkill1Param2 = info.triggerSkill1Param2;
			triggerSkill1Id = info.triggerSkill1Id;
			triggerSkill2Cond = info.triggerSkill2Cond;
			triggerSkill2Param1 = info.triggerSkill2Param1;
			triggerSkill2Param2 = info.triggerSkill2Param2;
			triggerSkill2Id = info.triggerSkill2Id;
			triggerSkill3Cond = info.triggerSkill3Cond;
			triggerSkill3Param1 = info.triggerSkill3Param1;
			triggerSkill3Param2 = info.triggerSkill3Param2;
			triggerSkill3Id = info.triggerSkill3Id;
		}

		/// <summary>
		/// Builds a new MobHeroConf.Info on every call and fills each field, so the caller gets an
		/// object apart from this entry except for the shared strings.
		/// </summary>
		public void toConf(out MobHeroConf.Info info) {
			info = new MobHeroConf.Info();
			info.id = id;
			info.name = name;
			info.clazz = clazz;
			info.type = type;
			info.iconFilename = iconFilename;
			info.iconSpriteName = iconSpriteName;
			info.level = level;
			info.initMP = initMP;
			info.resId = resId;
			info.normalSkillId = normalSkillId;
			info.specialSkillId = specialSkillId;
			info.passiveSkillId = passiveSkillId;
			info.leaderSkillId = leaderSkillId;
			info.physicalDamage = physicalDamage;
			info.physicalDefense = physicalDefense;
			info.magicalDamage = magicalDamage;
			info.magicalDefense = magicalDefense;
			info.critRating = critRating;
			info.parryRating = parryRating;
			// The explicit cast truncates any fraction toward zero, e.g. 1500.7 becomes 1500; an
			// HP that came from a long within 2^53 returns exactly.
			info.HP = (long)HP;
			info.initBuffId1 = initBuffId1;
			info.initBuffSecs1 = initBuffSecs1;
			info.initBuffId2 = initBuffId2;
			info.initBuffSecs2 = initBuffSecs2;
			info.canStun = canStun;
			info.triggerSkill1Cond = triggerSkill1Cond;
			info.triggerSkill1Param1 = triggerSkill1Param1;
			info.triggerSkill1Param2 = triggerSkill1Param2;
			info.triggerSkill1Id = triggerSkill1Id;
			info.triggerSkill2Cond = triggerSkill2Cond;
			info.triggerSkill2Param1 = triggerSkill2Param1;
			info.triggerSkill2Param2 = triggerSkill2Param2;
			info.triggerSkill2Id = triggerSkill2Id;
			info.triggerSkill3Cond = triggerSkill3Cond;
			info.triggerSkill3Param1 = triggerSkill3Param1;
			info.triggerSkill3Param2 = triggerSkill3Param2;
			info.triggerSkill3Id = triggerSkill3Id;
		}
	}
}
