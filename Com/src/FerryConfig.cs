/*
 * Groups a target hash code, show and fade intervals, and four Action callbacks for the show and
 * fade phases.
 */
using System;


public struct FerryConfig
{
    public int      targetHashCode;

    public float    showInterval;
    public float    fadeInterval;

    public Action   show;
    public Action   onShowOver;
    public Action   fade;
    public Action   onFadeOver;
}
