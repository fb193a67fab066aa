/*
 * Stores a fixed player spawn point of (107, 1, 116) when the scene starts, next to inspector-set
 * references to the character, the settings object, the camera and the camera offsets.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameMaster : MonoBehaviour
{
    public GameObject playerCharacter;
    public GameObject gameSettings;
    public Camera mainCamera;
    public float zOffset;
    public float yOffset;
    public float xRotOffset;

    private GameObject _pc;
    private GameObject PlayerCharacter_pcScript;
    private Vector3 _playerSpawnPointPos;

    void Start()
    {
        _playerSpawnPointPos = new Vector3(107, 1, 116);
    }
   
}
