/*
 * Empty component type with no members.
 */
using UnityEngine;
namespace TestCodes
{
    public class WindowFramTest_SceneLoader : MonoBehaviour
    {
    }
}
