/*
 * Drives turn order in a fight. buildRound fills a queue by alternating between the red and blue
 * teams' current wave, taking each side's occupied, non-tower slots in index order. nextTurn pops
 * the head of the queue and calls doAction, rebuilding the queue when it is empty. It waits with
 * 0.2-second retries while blue units are still loading or the head unit cannot act yet. pause
 * stops pending retries, and on resume it starts a turn only when every living unit is idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MoeOfLegends;

public class FightRoundMan : MonoBehaviour
{
    private Transform cachedTr;
    public Transform CachedTr
    {
        get
        {
            if (cachedTr == null) { cachedTr = transform; }
            return cachedTr;
        }
    }

    private GameObject cachedGo;
    public GameObject CachedGo
    {
        get
        {
            if (cachedGo == null) { cachedGo = gameObject; }
            return cachedGo;
        }
    }

    private FightScene2 fightScene;
    private bool isPaused;
    private int currentRound;
    /// <summary>
    /// This is non-null while a delayed retry of nextTurn is pending, and it is cleared when that
    /// retry fires or is stopped.
    /// </summary>
    private Coroutine lastCoroutine;
    /// <summary>
    /// Holds the units still to act this round, head first; buildRound refills it only once it is
    /// empty.
    /// </summary>
    private readonly List<FightUnit2> actionQueue = new List<FightUnit2>();

    public int CurrentRound
    {
        get { return currentRound; }
    }

    /// <summary>
    /// Only queued units with HP above zero are counted; dead units are not removed from the queue
    /// here.
    /// </summary>
    public int NumOfTurns
    {
        get
        {
            int lastNumOfTurns = 0;
            foreach (FightUnit2 unit in actionQueue)
            {
                if (unit.HP > 0)
                    lastNumOfTurns++;
            }
            return lastNumOfTurns;
        }
    }

    public void setup (FightScene2 fightScene)
    {
        this.fightScene = fightScene;
        name = "round_man";
    }

    public void nextTurn ()
    {
        // 如果暂停了，停止所有队列
        if (isPaused) { return; }
        // Stopping any pending retry first keeps at most one delayed call in flight.
        if (lastCoroutine != null)
        {
            base.StopCoroutine("delayCallToNextTurn");
            lastCoroutine = null;
        }

        // 检查资源有否加载完毕了，还没完的话就继续等待
        for (int i = 0; i < 9; i++)
        {
            FightUnit2 unit = fightScene.BlueTeam[fightScene.BlueTeamWaveIndex, i];
            if (unit != null && !unit.IsResourceLoaded)
            {
                lastCoroutine = base.StartCoroutine("delayCallToNextTurn", 0.2f);
                return;
            }
        }

        // 如果这轮的还没有进行演算，重新计算一下
        if (actionQueue.Count <= 0)
        {
            buildRound();
        }
        
        if (actionQueue.Count > 0)
        {
            FightUnit2 nextUnit = actionQueue[0];
            // A head unit that cannot act yet stays at the front and is retried after 0.2 s, so no
            // unit is passed over.
            if (nextUnit.CanDoAction)
            {
                actionQueue.RemoveAt(0);
                nextUnit.doAction();
            }
            else
            {
                lastCoroutine = base.StartCoroutine("delayCallToNextTurn", 0.2f);
            }
        }
        else
        {
            Debug.LogError("Try to play next turn in an empty round.");
        }
    }

    public void clear ()
    {
        this.currentRound = 0;
        this.actionQueue.Clear();
    }

    /// <summary>
    /// The unit goes in front of the built order and acts next; duplicates are not checked.
    /// </summary>
    public void addToHead (FightUnit2 unit)
    {
        this.actionQueue.Insert(0, unit);
    }

    public void pause (bool isPaused = true)
    {
        // Calling with the current value does nothing.
        if (this.isPaused == isPaused) { return; }
        
        this.isPaused = isPaused;
        if (isPaused)
        {
            // Pausing cancels any pending delayed retry.
            this.StopAllCoroutines();
        }
        else
        {
            // 继续播放
            // 如果场上有英雄正在playmaker状态机中，等待，直到所有动作完成
            for (int i = 0; i < 9; i++)
            {
                FightUnit2 unit = fightScene.RedTeam[fightScene.RedTeamWaveIndex, i];
                // If any living unit on either side is not idle, resuming only clears the pause
                // flag and starts no turn.
                if (unit != null && unit.HP > 0 && !unit.IsIdle) { return; }
            }
            for (int i = 0; i < 9; i++)
            {
                FightUnit2 unit = fightScene.BlueTeam[fightScene.BlueTeamWaveIndex, i];
                if (unit != null && unit.HP > 0 && !unit.IsIdle) { return; }
            }
            nextTurn();
        }
    }
    
    /// <summary>
    /// Waits the given number of seconds, then clears lastCoroutine before calling nextTurn, so
    /// nextTurn does not try to stop this coroutine while it is running.
    /// </summary>
    private IEnumerator delayCallToNextTurn (float time = 1.0f)
    {
        yield return new WaitForSeconds(time);
        lastCoroutine = null;
        nextTurn();
    }

    /// <summary>
    /// For example, with red units in slots 0 and 2 and a blue unit in slot 1, the passes yield R0,
    /// B1, R2, then both counters scan to 9 and the loop ends. An empty board leaves the queue
    /// empty, and nextTurn then logs an error.
    /// </summary>
    private void buildRound ()
    {
        int teamIndex = 0;
        int redPosDummyCount = 0;
        int bluePosDummyCount = 0;
        while (redPosDummyCount < 9 || bluePosDummyCount < 9)
        {
            FightUnit2 nextUnit = null;
            if (teamIndex == 0)
            {
                FightUnit2 unitInSlot = redPosDummyCount < 9 ? fightScene.RedTeam[fightScene.RedTeamWaveIndex, redPosDummyCount] : null;
                // Empty slots and towers are skipped, so towers never get a turn.
                while (redPosDummyCount < 9 && (unitInSlot == null || unitInSlot.IsTower))
                {
                    redPosDummyCount++;
                    	unitInSlot = redPosDummyCount < 9 ? fightScene.RedTeam[fightScene.RedTeamWaveIndex, redPosDummyCount] : null;
                }
                
                if (redPosDummyCount < 9)
                {
                    nextUnit = unitInSlot;
                }
                
                if (nextUnit != null) { redPosDummyCount++; }
            }
            else
            {
                FightUnit2 unitInSlot = bluePosDummyCount < 9 ? fightScene.BlueTeam[fightScene.BlueTeamWaveIndex, bluePosDummyCount] : null;
				while (bluePosDummyCount < 9 && (unitInSlot == null || unitInSlot.IsTower))
				{
					bluePosDummyCount++;
						unitInSlot = bluePosDummyCount < 9 ? fightScene.BlueTeam[fightScene.BlueTeamWaveIndex, bluePosDummyCount] : null;
				}
				
				if (bluePosDummyCount < 9)
				{
					nextUnit = unitInSlot;
				}
				
				if (nextUnit != null) { bluePosDummyCount++; }
            }
            
            if (nextUnit != null)
            {
                actionQueue.Add(nextUnit);
            }
            
            // Sides alternate on each pass; once one side is exhausted, its passes add nothing and
            // the other side's remaining units follow one after another.
            teamIndex = (teamIndex + 1) % 2;
        }
        // The round counter rises once per rebuilt queue, and the label shows it through the
        // localized format string.
        currentRound++;

        Util.gameMan.fightBarPanel.roundLab.text = string.Format(Util._("{0} Round"), currentRound);
    }
}
