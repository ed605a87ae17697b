/*
 * Shows the rewards of a ruin transport. When it starts it sends a RuinTransportRequest, and the
 * inventory and token notifications registered in initialize fill a two-column grid cloned from
 * the "reward_template" child. Item rewards come from the inventory notification, while token
 * rewards are read from the token manager's lastChangedTokens and laid out after the item slots
 * counted by itemIndex. The callback passed to setup runs when the widget closes, and the message
 * callbacks are removed in terminate.
 */
using System;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using UnityEngine;
using Object = UnityEngine.Object;

public class RuinBoxRewardPanel : NGUIExtraWidget
{
    public NGUIExtraButton closeBtn;
    
    private NGUIExtraIconButton rewardTemplate;
    private Action onCloseCB;

    /// <summary>
    /// Slot count left by refreshRewardItems, so token rewards continue the grid instead of
    /// starting again at the template's position.
    /// </summary>
    private int itemIndex = 0;//道具的Index值，用于放置第二个物品在合理位置

    /// <summary>
    /// Stores the callback invoked from closing; if none is set, closing just proceeds.
    /// </summary>
    public void setup(Action onCloseCB)
    {
        this.onCloseCB = onCloseCB;
    }

    #region NGUIExtraControl
    protected override void starting()
    {
        base.starting();
        // The request is sent on start; the grid is filled only when the matching notifications
        // arrive.
        sendRuinTransportRequest();
    }

    internal override void closing()
    {
        // Invoked before base.closing, so the caller's callback runs before the base close step.
        if (onCloseCB != null)
            onCloseCB.Invoke();

        base.closing();
    }

    internal override void pushing(bool isIn, float delay)
    {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay)
    {
        base.popping(isIn, delay);
    }
    #endregion

    private void sendRuinTransportRequest()
    {
        RuinTransportRequest transReq = new RuinTransportRequest();
        Util.gameMan.msgMan.send(transReq.MajorId, transReq.MinorId, transReq, 
            ThriftSerializerPool.getInstance().getSerializer<RuinTransportRequest>());
    }

    /// <summary>
    /// Entries that are neither ADD nor MODIFY get no slot, but their index still counts toward the
    /// position, so the grid can have gaps.
    /// </summary>
    private void refreshRewardItems(List<InventoryInfo> invList)
    {
        //新获得的装备
        for (int i = 0, iMax = invList.Count; i < iMax; i++)
        {
            InventoryInfo invInfo = invList[i];
            if (invInfo.Op == InventoryOperation.ADD
                || invInfo.Op == InventoryOperation.MODIFY)
            {
                NGUIExtraIconButton pItem = Instantiate(rewardTemplate) as NGUIExtraIconButton;
                pItem.name = "reward_item_"+i;
                pItem.CachedTr.parent = rewardTemplate.CachedTr.parent;
                // Slots form two columns 120 apart, with rows 90 apart going down: i=0 sits at the
                // template, i=1 at x+120, i=2 at y-90, and i=3 at x+120, y-90.
                pItem.CachedTr.localPosition = new Vector3(rewardTemplate.CachedTr.localPosition.x + 120 * (i % 2), rewardTemplate.CachedTr.localPosition.y - 90 * (i / 2), rewardTemplate.CachedTr.localPosition.z);
                pItem.CachedTr.localRotation = Quaternion.identity;
                pItem.CachedTr.localScale = Vector3.one;
                pItem.CachedGo.SetActive(true);

                InvBaseConf.Info itemInfo = Util.confMan.invBaseConf.getInfoById(invInfo.InvCode);
                pItem.textLab.text = itemInfo.name;
                pItem.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)itemInfo.quality);
                // The icon atlas is requested by bundle path and by the file name with ".unity3d"
                // removed; Util.onUISpriteLoaded receives the slot's contentSpr and iconSpriteName
                // as user data.
                Util.resMan.loadResource("prefabs/icons/" + itemInfo.iconFileName,
                    itemInfo.iconFileName.Replace(".unity3d", string.Empty),
                    typeof(UIAtlas), 0, Util.onUISpriteLoaded,
                    new Util.UISpriteLoadedUserData(pItem.contentSpr, itemInfo.iconSpriteName), "Icon");

                int requireLevel = itemInfo.requireLevel;
                // Only items of type 0 show their required level, using overlay 0 with the number
                // in text layer 2; all other items get empty text there.
                bool showLv = itemInfo.type == 0;
                pItem.showOverlayer(0, showLv);
                pItem.txtLayers[2].text = showLv ? requireLevel.ToString() : string.Empty;

                // The matching lastChangedInvs entry, found by id, supplies the count and is
                // removed so it is used once. A count of 0 or less, or no matching entry, leaves
                // the count text empty.
                MOLStorage.ChangedInventory lastChangedInv = Util.gameMan.storage.lastChangedInvs.FirstOrDefault(m => m.id.Compare(invInfo.Id));
                if (lastChangedInv != null)
                {
                    Util.gameMan.storage.lastChangedInvs.Remove(lastChangedInv);
                    pItem.txtLayers[1].text = lastChangedInv.count > 0 ? lastChangedInv.count.ToString() : string.Empty;
                }
                else
                    pItem.txtLayers[1].text = string.Empty;
            }
        }

        // Set to the full list length, skipped entries included, so token slots start right after
        // the last possible item index.
        itemIndex = invList.Count;
    }

    private void refreshRewardTokens()
    {
        //钱币/经验获取
        for (int i = 0, iMax = Util.gameMan.tokens.lastChangedTokens.Count; i < iMax; i++)
        {
            TokenInfo token = Util.gameMan.tokens.lastChangedTokens[i];
            // Tokens with a value of 0 or less are not shown, but i still advances, which leaves
            // their slot empty.
            if (token.Value > 0)
            {
                NGUIExtraIconButton pItem = Instantiate(rewardTemplate) as NGUIExtraIconButton;
                pItem.name = "reward_token_" + i;
                pItem.CachedTr.parent = rewardTemplate.CachedTr.parent;
                // Continues the item grid: with itemIndex 3, token i=0 goes to slot 3, the right
                // column of the second row. If the token notification is handled before the
                // inventory one, itemIndex is still 0 and tokens start at the template position.
                pItem.CachedTr.localPosition = new Vector3(rewardTemplate.CachedTr.localPosition.x + 120 * ((itemIndex + i) % 2), rewardTemplate.CachedTr.localPosition.y - 90 * ((itemIndex + i) / 2), rewardTemplate.CachedTr.localPosition.z);
                pItem.CachedTr.localRotation = Quaternion.identity;
                pItem.CachedTr.localScale = Vector3.one;
                pItem.CachedGo.SetActive(true);

                // The config id is a fixed base plus the token type, so each rewarded token type
                // needs an invBaseConf entry at that id.
                int invCode = 90009000 + token.Type;
                InvBaseConf.Info itemInfo = Util.confMan.invBaseConf.getInfoById(invCode);
                pItem.textLab.text = itemInfo.name;
                pItem.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)itemInfo.quality);
                Util.resMan.loadResource("prefabs/icons/" + itemInfo.iconFileName,
                    itemInfo.iconFileName.Replace(".unity3d", string.Empty),
                    typeof(UIAtlas), 0, Util.onUISpriteLoaded,
                    new Util.UISpriteLoadedUserData(pItem.contentSpr, itemInfo.iconSpriteName), "Icon");
                pItem.txtLayers[1].text = token.Value.ToString();
            }
        }
    }

    //=====================================================================================
    //一般事件
    //=====================================================================================
    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    //=====================================================================================
    //消息事件
    //=====================================================================================
    protected override void initialize()
    {
        base.initialize();
        rewardTemplate = getChildControl<NGUIExtraIconButton>("reward_template");
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        // Both handlers are keyed by the MOL major id and their notify minor ids, and each is
        // paired with the Thrift deserializer for its message type.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips removal when the game manager or its message manager is null.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
    }

    internal bool onInventoryNotify(byte majorId, int minorId, object msg)
    {
        InventoryNotify inventoryNotify = msg as InventoryNotify;
        // Only a non-empty notification caused by RUIN_TRANSPORT fills the grid. Any other
        // inventory notification reaching this handler is logged as an error, and true is returned
        // in both cases.
        if (inventoryNotify != null && inventoryNotify.Inventories != null && inventoryNotify.Inventories.Count > 0
            && inventoryNotify.CauseType == InventoryCauseType.RUIN_TRANSPORT)
        {
            refreshRewardItems(inventoryNotify.Inventories);
        }
        else
            Debug.LogError("Receive an interrupted InventoryNotify message.");

        return true;
    }

    internal bool onTokenNotify(byte majorId, int minorId, object msg)
    {
        TokenNotify tokennNotify = msg as TokenNotify;
        // Same filter for tokens; the notification's Tokens list is only checked for being
        // non-empty before refreshRewardTokens reads lastChangedTokens.
        if (tokennNotify != null && tokennNotify.Tokens != null && tokennNotify.Tokens.Count > 0
            && tokennNotify.CauseType == TokenCauseType.RUIN_TRANSPORT)
        {
            refreshRewardTokens();
        }
        else
            Debug.LogError("Receive an interrupted TokenNotify message.");

        return true;
    }
}
