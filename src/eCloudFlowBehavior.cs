/*
 * Names two cloud flow behaviors, valued 0 and 1 in declaration order.
 */
using UnityEngine;

public enum eCloudFlowBehavior
{
    SwitchLeftRight,
    FlowTheSameWay
}
