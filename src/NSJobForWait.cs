/*
 * A job that keeps the base behaviour: it waits Delay seconds, then Duration seconds.
 */
using UnityEngine;

public class NSJobForWait : NSJob
{
}
