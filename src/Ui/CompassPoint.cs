using System.Linq;
using UnityEngine;

namespace Obneria.Ui
{
    /// <summary>
    /// A point of the compass lock: the letter it adds to the path and the points the ball may go to from it.
    /// </summary>
    public class CompassPoint : MonoBehaviour
    {
        [SerializeField]
        private string _character;

        [SerializeField]
        private CompassPoint[] _neighbours;

        public string Character => _character;

        public bool IsNeighbour(CompassPoint point)
        {
            return _neighbours.Contains(point);
        }
    }
}
