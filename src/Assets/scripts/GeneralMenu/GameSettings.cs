/*
 * Asset storing the music and effect volumes that both settings screens read and write.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SoundSettings", menuName = "SoundSettings")]
public class GameSettings : ScriptableObject
{
    public float bgmVolume = 0.8f;
    public float sfxVolume = 0.8f;
}
