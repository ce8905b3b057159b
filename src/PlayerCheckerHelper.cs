/*
 * A movement check whose answer is always true.
 */
using UnityEngine;

public class PlayerCheckerHelper
{
    public static bool canMove()
    {
        return true;
    }
}
