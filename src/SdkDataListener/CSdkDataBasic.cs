/*
 * Base class for analytics listeners. Every hook is an empty virtual method, so a listener of
 * exactly this type accepts calls and sends nothing. CSdkDataListener registers each instance
 * under its CurSdkListenerType.
 */
using UnityEngine;
using System.Collections.Generic;
namespace SdkDataListener
{
    public class CSdkDataBasic : MonoBehaviour
    {
        public EnDataType CurSdkListenerType;
        public virtual void initSdkData() { }
        public virtual void SdkTrackEvent(EventIDType _IdType = EventIDType.eItGame) { }
        public virtual void SdkTrackEventWithLabel(EventLabelType _LabelType, EventIDType _IdType=EventIDType.eItGame) { }
        public virtual void SdkTrackEventWithParameters(Dictionary<string, object> _params,
            EventLabelType _LabelType, EventIDType _IdType = EventIDType.eItGame) { }
        public virtual void SdkDestroy() { }
    }
}
