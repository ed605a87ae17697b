using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slides a tab's panels in and out like a carousel, driven by update() from the owner's
/// fixedUpdate. start(config) first fades: the nodes the previous config brought in slide away
/// towards config.dir (fade, then onFadeOver); then it shows: the config's nodes slide in from the
/// other side to their resting place (show, then onShowOver). Each phase lasts config.interval
/// seconds; playFadeAni / playShowAni false make that phase instant, its callbacks still run in
/// the same order. A node's resting local position is the one it had when the ferry first met
/// it, so a node left off screen by a fade comes back to the same place.
/// </summary>
public class HovSliderFerry
{
    /// <summary>
    /// How far (in local x) a node travels when it slides out or in.
    /// </summary>
    private const float SLIDE_DISTANCE = 1000f;

    private enum Phase
    {
        Idle,
        Fade,
        Show,
    }

    private readonly Dictionary<Transform, Vector3> restPositions = new Dictionary<Transform, Vector3>();

    private Phase phase = Phase.Idle;
    private HovSliderFerryConfig config;
    private Transform[] shownNodes = new Transform[0];
    private Transform[] fadingNodes = new Transform[0];
    private float phaseStart;

    public bool isIdle
    {
        get { return phase == Phase.Idle; }
    }

    /// <summary>
    /// GetHashCode of the target being (or last) brought in; 0 before the first start.
    /// </summary>
    public int newFerryHashCode { get; private set; }

    /// <summary>
    /// Starts a slide; one still running is finished at once first.
    /// </summary>
    public void start(HovSliderFerryConfig config)
    {
        if (phase != Phase.Idle)
        {
            finish();
        }

        this.config = config;
        newFerryHashCode = config.target != null ? config.target.GetHashCode() : 0;
        Transform[] nodes = config.tfmArr ?? new Transform[0];
        for (int i = 0; i < nodes.Length; i++)
        {
            restOf(nodes[i]);
        }

        fadingNodes = shownNodes;
        shownNodes = nodes;

        phase = Phase.Fade;
        phaseStart = Time.realtimeSinceStartup;
        invoke(config.fade);
        if (!config.playFadeAni || fadingNodes.Length == 0)
        {
            endFade();
        }
    }

    public void update()
    {
        if (phase == Phase.Idle)
        {
            return;
        }

        float progress = config.interval > 0f ? (Time.realtimeSinceStartup - phaseStart) / config.interval : 1f;
        if (phase == Phase.Fade)
        {
            placeFading(Mathf.Clamp01(progress));
            if (progress >= 1f)
            {
                endFade();
            }
        }
        else if (phase == Phase.Show)
        {
            placeShown(Mathf.Clamp01(progress));
            if (progress >= 1f)
            {
                endShow();
            }
        }
    }

    private void endFade()
    {
        placeFading(1f);
        invoke(config.onFadeOver);

        phase = Phase.Show;
        phaseStart = Time.realtimeSinceStartup;
        invoke(config.show);
        if (!config.playShowAni)
        {
            endShow();
        }
        else
        {
            placeShown(0f);
        }
    }

    private void endShow()
    {
        placeShown(1f);
        phase = Phase.Idle;
        invoke(config.onShowOver);
    }

    /// <summary>
    /// Runs whatever is left of the current slide without waiting.
    /// </summary>
    private void finish()
    {
        if (phase == Phase.Fade)
        {
            endFade();
        }
        if (phase == Phase.Show)
        {
            endShow();
        }
    }

    /// <summary>
    /// Nodes leaving: from rest towards dir.
    /// </summary>
    private void placeFading(float t)
    {
        float offset = config.dir * SLIDE_DISTANCE * ease(t);
        for (int i = 0; i < fadingNodes.Length; i++)
        {
            Transform node = fadingNodes[i];
            if (node == null)
            {
                continue;
            }
            node.localPosition = restOf(node) + new Vector3(offset, 0f, 0f);
        }
    }

    /// <summary>
    /// Nodes coming in: from the side opposite to dir back to rest.
    /// </summary>
    private void placeShown(float t)
    {
        float offset = -config.dir * SLIDE_DISTANCE * (1f - ease(t));
        for (int i = 0; i < shownNodes.Length; i++)
        {
            Transform node = shownNodes[i];
            if (node == null)
            {
                continue;
            }
            node.localPosition = restOf(node) + new Vector3(offset, 0f, 0f);
        }
    }

    private Vector3 restOf(Transform node)
    {
        Vector3 rest;
        if (!restPositions.TryGetValue(node, out rest))
        {
            rest = node.localPosition;
            restPositions.Add(node, rest);
        }
        return rest;
    }

    /// <summary>
    /// Quick start, soft landing (cubic ease-out).
    /// </summary>
    private static float ease(float t)
    {
        float u = 1f - t;
        return 1f - u * u * u;
    }

    private static void invoke(Action act)
    {
        if (act != null)
        {
            act();
        }
    }
}
