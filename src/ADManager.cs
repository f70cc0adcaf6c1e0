/*
 * An empty behaviour; GameScene hands it to GameManager as adManager.
 */
using UnityEngine;

public class ADManager : MonoBehaviour
{
}
