/*
 * Holds skill action rows in a Unity ScriptableObject as a serializable list and converts each row
 * to and from SkillActionConf.Info. setInfoList builds asset rows from config rows, and
 * SkillActionConf.loadFromAsset reads them back through toConf and keys them by id and level. Each
 * row carries general fields followed by five same-shaped trigger and effect groups. Every field
 * has the same type on both sides and nothing is cast, so a row that goes into the asset and back
 * out through toConf holds the same values.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class SkillActionAsset : ScriptableObject {

	/// <summary>
	/// Serialized with the asset; setInfoList only appends to it and nothing in this class removes
	/// entries.
	/// </summary>
	public List<Info> infoList = new List<Info>();

	/// <summary>
	/// Appends one copied row per element in array order without clearing, so a second call with
	/// the same array doubles the list; a null array makes foreach throw NullReferenceException.
	/// </summary>
	public void setInfoList(SkillActionConf.Info[] infoList) {
		foreach(SkillActionConf.Info beanInfo in infoList) {
			Info info = new Info(beanInfo);
			this.infoList.Add(info);
		}
	}

	[System.Serializable]
	public class Info {
		public int id;
		public int level;
		public int resId;
		public string name;
		public string desc;
		public string iconFileName;
		public string iconSpriteName;
		public float castTime;
		public float cdTime;
		public int cdGroup;
		public int changeMP;
		public int mode;
		public int animTimeMillis;
		public int stopWorldTimeMillis;
		/// <summary>
		/// Start of trigger and effect group 1 of 5: a condition with two parameters, then an
		/// effect target, an effect type and five effect parameters. Groups 2 to 5 repeat this
		/// layout with only the number changed.
		/// </summary>
		public int trigger1Cond;
		public int trigger1CondParam1;
		public int trigger1CondParam2;
		public int effect1Target;
		public int effect1Type;
		public int effect1Param1;
		public int effect1Param2;
		public int effect1Param3;
		public int effect1Param4;
		public int effect1Param5;
		public int trigger2Cond;
		public int trigger2CondParam1;
		public int trigger2CondParam2;
		public int effect2Target;
		public int effect2Type;
		public int effect2Param1;
		public int effect2Param2;
		public int effect2Param3;
		public int effect2Param4;
		public int effect2Param5;
		public int trigger3Cond;
		public int trigger3CondParam1;
		public int trigger3CondParam2;
		public int effect3Target;
		public int effect3Type;
		public int effect3Param1;
		public int effect3Param2;
		public int effect3Param3;
		public int effect3Param4;
		public int effect3Param5;
		public int trigger4Cond;
		public int trigger4CondParam1;
		public int trigger4CondParam2;
		public int effect4Target;
		public int effect4Type;
		public int effect4Param1;
		public int effect4Param2;
		public int effect4Param3;
		public int effect4Param4;
		public int effect4Param5;
		public int trigger5Cond;
		public int trigger5CondParam1;
		public int trigger5CondParam2;
		public int effect5Target;
		public int effect5Type;
		public int effect5Param1;
		public int effect5Param2;
		public int effect5Param3;
		public int effect5Param4;
		public int effect5Param5;

		/// <summary>
		/// Copies each field from the config row; name, desc and the icon strings become references
		/// to the same immutable strings. A null info throws NullReferenceException on the first
		/// read.
		/// </summary>
		public Info(SkillActionConf.Info info) {
			this.id = info.id;
			this.level = info.level;
			this.resId = info.resId;
			this.name = info.name;
			this.desc = info.desc;
			this.iconFileName = info.iconFileName;
			this.iconSpriteName = info.iconSpriteName;
			this.castTime = info.castTime;
			this.cdTime = info.cdTime;
			this.cdGroup = info.cdGroup;
			this.changeMP = info.changeMP;
			this.mode = info.mode;
			this.animTimeMillis = info.animTimeMillis;
			this.stopWorldTimeMillis = info.stopWorldTimeMillis;
			// The groups are copied one by one in declaration order; a mismatched pair such as
			// effect2Param3 with effect3Param3 would still compile and mix two groups, so keep
			// each block's numbers aligned here and in toConf.
			this.trigger1Cond = info.trigger1Cond;
			this.trigger1CondParam1 = info.trigger1CondParam1;
			this.trigger1CondParam2 = info.trigger1CondParam2;
			this.effect1Target = info.effect1Target;
			this.effect1Type = info.effect1Type;
			this.effect1Param1 = info.effect1Param1;
			this.effect1Param2 = info.effect1Param2;
			this.effect1Param3 = info.effect1Param3;
			this.effect1Param4 = info.effect1Param4;
			this.effect1Param5 = info.effect1Param5;
			this.trigger2Cond = info.trigger2Cond;
			this.trigger2CondParam1 = info.trigger2CondParam1;
			this.trigger2CondParam2 = info.trigger2CondParam2;
			this.effect2Target = info.effect2Target;
			this.effect2Type = info.effect2Type;
			this.effect2Param1 = info.effect2Param1;
			this.effect2Param2 = info.effect2Param2;
			this.effect2Param3 = info.effect2Param3;
			this.effect2Param4 = info.effect2Param4;
			this.effect2Param5 = info.effect2Param5;
			this.trigger3Cond = info.trigger3Cond;
			this.trigger3CondParam1 = info.trigger3CondParam1;
			this.trigger3CondParam2 = info.trigger3CondParam2;
			this.effect3Target = info.effect3Target;
			this.effect3Type = info.effect3Type;
			this.effect3Param1 = info.effect3Param1;
			this.effect3Param2 = info.effect3Param2;
			this.effect3Param3 = info.effect3Param3;
			this.effect3Param4 = info.effect3Param4;
			this.effect3Param5 = info.effect3Param5;
			this.trigger4Cond = info.trigger4Cond;
			this.trigger4CondParam1 = info.trigger4CondParam1;
			this.trigger4CondParam2 = info.trigger4CondParam2;
			this.effect4Target = info.effect4Target;
			this.effect4Type = info.effect4Type;
			this.effect4Param1 = info.effect4Param1;
			this.effect4Param2 = info.effect4Param2;
			this.effect4Param3 = info.effect4Param3;
			this.effect4Param4 = info.effect4Param4;
			this.effect4Param5 = info.effect4Param5;
			this.trigger5Cond = info.trigger5Cond;
			this.trigger5CondParam1 = info.trigger5CondParam1;
			this.trigger5CondParam2 = info.trigger5CondParam2;
			this.effect5Target = info.effect5Target;
			this.effect5Type = info.effect5Type;
			this.effect5Param1 = info.effect5Param1;
			this.effect5Param2 = info.effect5Param2;
			this.effect5Param3 = info.effect5Param3;
			this.effect5Param4 = info.effect5Param4;
			this.effect5Param5 = info.effect5Param5;
		}

		/// <summary>
		/// Always builds a new SkillActionConf.Info rather than filling an existing one; unlike the
		/// coin fields of the other asset rows, nothing here is cast, so floats such as castTime
		/// and cdTime pass through unchanged.
		/// </summary>
		public void toConf(out SkillActionConf.Info info) {
			info = new SkillActionConf.Info();
			info.id = this.id;
			info.level = this.level;
			info.resId = this.resId;
			info.name = this.name;
			info.desc = this.desc;
			info.iconFileName = this.iconFileName;
			info.iconSpriteName = this.iconSpriteName;
			info.castTime = this.castTime;
			info.cdTime = this.cdTime;
			info.cdGroup = this.cdGroup;
			info.changeMP = this.changeMP;
			info.mode = this.mode;
			info.animTimeMillis = this.animTimeMillis;
			info.stopWorldTimeMillis = this.stopWorldTimeMillis;
			info.trigger1Cond = this.trigger1Cond;
			info.trigger1CondParam1 = this.trigger1CondParam1;
			info.trigger1CondParam2 = this.trigger1CondParam2;
			info.effect1Target = this.effect1Target;
			info.effect1Type = this.effect1Type;
			info.effect1Param1 = this.effect1Param1;
			info.effect1Param2 = this.effect1Param2;
			info.effect1Param3 = this.effect1Param3;
			info.effect1Param4 = this.effect1Param4;
			info.effect1Param5 = this.effect1Param5;
			info.trigger2Cond = this.trigger2Cond;
			info.trigger2CondParam1 = this.trigger2CondParam1;
			info.trigger2CondParam2 = this.trigger2CondParam2;
			info.effect2Target = this.effect2Target;
			info.effect2Type = this.effect2Type;
			info.effect2Param1 = this.effect2Param1;
			info.effect2Param2 = this.effect2Param2;
			info.effect2Param3 = this.effect2Param3;
			info.effect2Param4 = this.effect2Param4;
			info.effect2Param5 = this.effect2Param5;
			info.trigger3Cond = this.trigger3Cond;
			info.trigger3CondParam1 = this.trigger3CondParam1;
			info.trigger3CondParam2 = this.trigger3CondParam2;
			info.effect3Target = this.effect3Target;
			info.effect3Type = this.effect3Type;
			info.effect3Param1 = this.effect3Param1;
			info.effect3Param2 = this.effect3Param2;
			info.effect3Param3 = this.effect3Param3;
			info.effect3Param4 = this.effect3Param4;
			info.effect3Param5 = this.effect3Param5;
			info.trigger4Cond = this.trigger4Cond;
			info.trigger4CondParam1 = this.trigger4CondParam1;
			info.trigger4CondParam2 = this.trigger4CondParam2;
			info.effect4Target = this.effect4Target;
			info.effect4Type = this.effect4Type;
			info.effect4Param1 = this.effect4Param1;
			info.effect4Param2 = this.effect4Param2;
			info.effect4Param3 = this.effect4Param3;
			info.effect4Param4 = this.effect4Param4;
			info.effect4Param5 = this.effect4Param5;
			info.trigger5Cond = this.trigger5Cond;
			info.trigger5CondParam1 = this.trigger5CondParam1;
			info.trigger5CondParam2 = this.trigger5CondParam2;
			info.effect5Target = this.effect5Target;
			info.effect5Type = this.effect5Type;
			info.effect5Param1 = this.effect5Param1;
			info.effect5Param2 = this.effect5Param2;
			info.effect5Param3 = this.effect5Param3;
			info.effect5Param4 = this.effect5Param4;
			info.effect5Param5 = this.effect5Param5;
		}
	}

}
