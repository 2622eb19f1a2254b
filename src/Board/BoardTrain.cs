/*
 * Empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace Game.Board
{
    public class BoardTrain : MonoBehaviour
    {
    }
}
