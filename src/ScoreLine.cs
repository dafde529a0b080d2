/*
 * Places each listed line object vertically from its Distance and keeps its x and z.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreLine : MonoBehaviour {
    public List<LineHangar> Lines;

    [System.Serializable]
    public class LineHangar {
        public GameObject Instance;
        public float Distance;
    }

    private void Start() {
        foreach (var hangar in Lines) {
            var transform = hangar.Instance.transform;
            var position = transform.position;
            // This is a linear map: Distance 10 gives 10 times 1.92 minus 9.3, which is 9.9, and
            // Distance 0 gives -9.3.
            var val = hangar.Distance * 1.92f - 9.3f;
            position.y = val;
            transform.position = position;
        }
    }
}
