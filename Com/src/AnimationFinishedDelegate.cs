/*
 * Animation-event receiver: Event0 and Event1 invoke the close-finished and open-finished actions,
 * each skipped when null.
 */
using UnityEngine;

public class AnimationFinishedDelegate : MonoBehaviour
{
  public System.Action onAnimCloseFinishedAct;
  public System.Action onAnimOpenFinishedAct;

  public void Event0()
  {
    if (onAnimCloseFinishedAct != null)
    {
      onAnimCloseFinishedAct();
    }
  }

  public void Event1()
  {
    if (onAnimOpenFinishedAct != null)
    {
      onAnimOpenFinishedAct();
    }
  }

}
