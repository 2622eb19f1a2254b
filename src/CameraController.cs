using System.Collections.Generic;
using System.Linq;
using Game.Railroad;
using UnityEngine;

namespace Game
{
    public class CameraController : MonoBehaviour
    {
        /// <summary>
        /// Moves the camera over the centre of the nodes' board elements, keeping its depth.
        /// </summary>
        public void FocusCameraToObjects(List<Node> nodes)
        {
            var boardNodes = nodes.Select(node => node.GetBoardNode()).Where(boardNode => boardNode != null).ToList();
            if (!boardNodes.Any())
            {
                return;
            }

            var bounds = boardNodes.First().GetBounds();
            boardNodes.ForEach(boardNode => bounds.Encapsulate(boardNode.GetBounds()));
            transform.position = new Vector3(bounds.center.x, bounds.center.y, transform.position.z);
        }
    }
}
