/*
 * Holds a GameObject reference and an enabled flag that starts true.
 */
using System;
using UnityEngine;
using Debug = TouchControlsKit.TCKDebug;

namespace TouchControlsKit {
    [Serializable]
    public class Receiver {
        public GameObject receiver;
        public bool enabled = true;
    }
}
