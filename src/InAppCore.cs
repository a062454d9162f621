/*
 * Adds nothing to InAppAndroid, so classes deriving from it get the Android purchase path.
 */
using UnityEngine;

public abstract class InAppCore : InAppAndroid
{			
}
