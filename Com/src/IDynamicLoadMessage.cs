/*
 * Declares a readable and writable Action property named startMessageCallback.
 */
using System;


public interface IDynamicLoadMessage
{
    Action startMessageCallback { get; set; }
}
