/*
 * Inspector-editable level entry: shown name, color and the scene path to load.
 */
using UnityEngine;

namespace Flow {
    [System.Serializable]
    public struct LevelDescriptor {
        public string displayName;
        public string scenePath;
        public Color displayColor;
    }
}
