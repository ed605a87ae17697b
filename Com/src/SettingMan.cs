/*
 * Keeps player settings in PlayerPrefs behind properties, and Awake publishes the instance as
 * Util.settingMan. Flags are stored as 1 or 0 and default to on when the key is absent.
 * First-got-pet flags are packed as bits into four integer keys of 32 pets each. Guide and FAQ
 * progress are keyed by the current player's id and cached in fields after the first nonzero read.
 */
using UnityEngine;
using MoeOfLegends;

public class SettingMan: MonoBehaviour {

	public enum Platform{
		IOS,
		ANDROID,
		PC
	}
	public Platform platform = Platform.PC;

    /// <summary>
    /// The stored credentials default to empty when nothing has been saved yet. The password is
    /// never kept in plain text: setting it removes any stored one.
    /// </summary>
    public string lastUsername {
        get { return PlayerPrefs.GetString("last_username", string.Empty); }
        set { PlayerPrefs.SetString("last_username", value); }
    }

    public string lastPassword {
        get { return PlayerPrefs.GetString("last_password", string.Empty); }
        set { PlayerPrefs.DeleteKey("last_password"); }
    }

    public string lastServerName {
        get { return PlayerPrefs.GetString("last_server_name", string.Empty); }
        set { PlayerPrefs.SetString("last_server_name", value); }
    }
    
    public bool enableAudio {
        // Any stored value other than 0 reads as true, and an absent key reads as 1.
        get { return PlayerPrefs.GetInt("enable_audio", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_audio", value ? 1 : 0); 
            // Only the setter changes the global listener volume; reading the property leaves the
            // volume as it is.
            AudioListener.volume = value ? 1 : 0;
        }
    }
    
    public bool enableAutoBuyRefinementStone {
        // Uses the same 1/0 encoding as enableAudio but has no side effect; each pay-notice flag
        // below does the same.
        get { return PlayerPrefs.GetInt("enable_auto_buy_refinement_stone", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_auto_buy_refinement_stone", value ? 1 : 0);
        }
    }

    public bool enableWorldBossRebornPayNotice {
        get { return PlayerPrefs.GetInt("enable_world_boss_reborn_pay_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_world_boss_reborn_pay_notice", value ? 1 : 0);
        }
    }

    public bool enableWorldBossAddBuffPayNotice {
        get { return PlayerPrefs.GetInt("enable_world_boss_add_buff_pay_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_world_boss_add_buff_pay_notice", value ? 1 : 0);
        }
    }

    public bool enableLootTreasureCardPayNotice {
        get { return PlayerPrefs.GetInt("enable_loot_treasure_card_pay_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_loot_treasure_card_pay_notice", value ? 1 : 0);
        }
    }

    public bool enableBuySingleArenaCountPayNotice {
        get { return PlayerPrefs.GetInt("enable_buy_single_arena_count_pay_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_buy_single_arena_count_pay_notice", value ? 1 : 0);
        }
    }

    public bool enableBuyRuinResetCountPayNotice {
        get { return PlayerPrefs.GetInt("enable_buy_ruin_reset_count_pay_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_buy_ruin_reset_count_pay_notice", value ? 1 : 0);
        }
    }

    public bool enableBuyRefreshWantedPayNotice {
        get { return PlayerPrefs.GetInt("enable_buy_refresh_wanted_pay_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_buy_refresh_wanted_pay_notice", value ? 1 : 0);
        }
    }

    public bool enableBuyChallengeBossCountPayNotice {
        get { return PlayerPrefs.GetInt("enable_buy_challenge_boss_count_pay_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_buy_challenge_boss_count_pay_notice", value ? 1 : 0);
        }
    }
    
    public int numOfVisibleOnlinePlayers {
        // Defaults to 5 when nothing has been stored.
        get { return PlayerPrefs.GetInt("num_of_visible_online_players", 5); }
        set { PlayerPrefs.SetInt("num_of_visible_online_players", value); }
    }
	

    /// <summary>
    /// Returns true while the pet's bit is clear, so an unset bit means first time. Example: type
    /// 40 falls in bank 1 at bit 8 and tests is_first_got_pet_1 against 256. Type 1, and any type
    /// of 128 or more, returns false.
    /// </summary>
    public bool isFirstGotPet(int petType) {
        // Do not check default pet.
        if (petType == 1){
            return false;
        }
        // Negative types also land in bank 0, where C# takes the shift count modulo 32, so -1
        // tests bit 31.
        if(petType < 32 * 1){
            int value = PlayerPrefs.GetInt("is_first_got_pet_0", 0);
            return (value & (1 << petType)) == 0;
        }else if (petType < 32 * 2){
            petType = petType - 32 * 1;
            int value = PlayerPrefs.GetInt("is_first_got_pet_1", 0);
            return (value & (1 << petType)) == 0;
        }else if (petType < 32 * 3){
            petType = petType - 32 * 2;
            int value = PlayerPrefs.GetInt("is_first_got_pet_2", 0);
            return (value & (1 << petType)) == 0;
        }else if (petType < 32 * 4){
            petType = petType - 32 * 3;
            int value = PlayerPrefs.GetInt("is_first_got_pet_3", 0);
            return (value & (1 << petType)) == 0;
        }else{
            return false;
        }
    }

    /// <summary>
    /// Setting true marks the pet as already got, so isFirstGotPet returns false afterwards; types
    /// of 128 or more change nothing. Each branch reads its bank first so that the other 31 bits
    /// survive.
    /// </summary>
    public void setFirstGotPet(int petType, bool value) {
        if(petType < 32 * 1){
            int int_value = PlayerPrefs.GetInt("is_first_got_pet_0", 0);
            if(value){
                PlayerPrefs.SetInt("is_first_got_pet_0", int_value | (1 << petType));
            }else{
                PlayerPrefs.SetInt("is_first_got_pet_0", int_value & ~(1 << petType));
            }
        }else if (petType < 32 * 2){
            petType = petType - 32 * 1;
            int int_value = PlayerPrefs.GetInt("is_first_got_pet_1", 0);
            if(value){
                PlayerPrefs.SetInt("is_first_got_pet_1", int_value | (1 << petType));
            }else{
                PlayerPrefs.SetInt("is_first_got_pet_1", int_value & ~(1 << petType));
            }
        }else if (petType < 32 * 3){
            petType = petType - 32 * 2;
            int int_value = PlayerPrefs.GetInt("is_first_got_pet_2", 0);
            if(value){
                PlayerPrefs.SetInt("is_first_got_pet_2", int_value | (1 << petType));
            }else{
                PlayerPrefs.SetInt("is_first_got_pet_2", int_value & ~(1 << petType));
            }
        }else if (petType < 32 * 4){
            petType = petType - 32 * 3;
            int int_value = PlayerPrefs.GetInt("is_first_got_pet_3", 0);
            if(value){
                PlayerPrefs.SetInt("is_first_got_pet_3", int_value | (1 << petType));
            }else{
                PlayerPrefs.SetInt("is_first_got_pet_3", int_value & ~(1 << petType));
            }
        }
    }

    /// <summary>
    /// Zero doubles as not loaded, so a stored 0 is read from PlayerPrefs again on every get.
    /// </summary>
    private int _finishedGuideId = 0;
    
    public int finishedGuideId {
        get { 
            if(_finishedGuideId == 0){
                // With no player id, the getter returns 0 without caching and the setter drops the
                // value.
                if(Util.gameMan.player.id == null){
                    return 0;
                }
                // The key is the id's string plus a suffix; for example, id 42 gives
                // 42_finished_guide_id.
                _finishedGuideId = PlayerPrefs.GetInt(Util.gameMan.player.id.ToString() + "_finished_guide_id", 0); 
            }
            return _finishedGuideId; 
        }
        set {
            if(Util.gameMan.player.id == null){
                return;
            }
            PlayerPrefs.SetInt(Util.gameMan.player.id.ToString() + "_finished_guide_id", value); 
            _finishedGuideId = value;
        }
    }
    
    
    /// <summary>
    /// Same pattern as the guide id: 0 means not yet loaded, and both reading and writing need a
    /// player id.
    /// </summary>
    private int _triggeredFaqId = 0;
    
    public int triggeredFaqId {
        get { 
            if(_triggeredFaqId == 0){
                if(Util.gameMan.player.id == null){
                    return 0;
                }
                _triggeredFaqId = PlayerPrefs.GetInt(Util.gameMan.player.id.ToString() + "_triggered_faq_id", 0); 
            }
            return _triggeredFaqId; 
        }
        set {
            if(Util.gameMan.player.id == null){
                return;
            }
            PlayerPrefs.SetInt(Util.gameMan.player.id.ToString() + "_triggered_faq_id", value); 
            _triggeredFaqId = value;
        }
    }

    /// <summary>
    /// Plain fields that are not saved to PlayerPrefs, so both start false on each run.
    /// </summary>
    public bool enableFightForward = false;

    public bool enableFightAuto = false;

    public bool enableChatNotice {
        // Defaults to on when the key is absent.
        get { return PlayerPrefs.GetInt("enable_chat_notice", 1) == 0 ? false : true; }
        set { 
            PlayerPrefs.SetInt("enable_chat_notice", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Assigns this instance to Util.settingMan when it wakes; an instance that wakes later would
    /// overwrite it.
    /// </summary>
    void Awake(){
        Util.settingMan = this;
    }
    
}
