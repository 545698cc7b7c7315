/*
 * Keeps a sound on/off setting, shows it with one of two sprites on this object's Image, and
 * applies it by pausing or resuming the AudioListener. The setting is stored in a one-value file
 * under the app's persistent data path. Awake loads it, and every toggle saves it right away.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

[System.Serializable]
class SoundData
{
    public bool soundison;
}

public class SoundControl : MonoBehaviour
{
    public bool soundison;
    
    public Sprite musicon;
    public Sprite musicoff;

    public void Awake()
    {
        Load();
    }

    public void OnOffSound()
    {
        if (soundison == true)
        {
            soundison = false;
            GetComponent<Image>().sprite = musicoff;
            AudioListener.pause = true;
            Save();
        }
            
        else
        {
            soundison = true;
            GetComponent<Image>().sprite = musicon;
            AudioListener.pause = false;
            Save();
        }
            
    }

    public void Save()
    {
        // File.Create replaces any earlier file, and BinaryWriter writes the bool as a single
        // byte.
        FileStream file = File.Create(Application.persistentDataPath + "/soundInfo.dat");
        BinaryWriter writer = new BinaryWriter(file);
        SoundData data = new SoundData();
        data.soundison = soundison;

        writer.Write(data.soundison);
        writer.Close();
    }

    public void Load()
    {
        // If no file has been saved, soundison keeps its Inspector value, and neither the sprite
        // nor the pause state changes.
        if (File.Exists(Application.persistentDataPath + "/soundInfo.dat"))
        {
            using FileStream file = File.Open(Application.persistentDataPath + "/soundInfo.dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);
            SoundData data = new SoundData();
            data.soundison = reader.ReadBoolean();
            reader.Close();
            
            soundison = data.soundison;
            if(soundison == true)
            {
                GetComponent<Image>().sprite = musicon;
                AudioListener.pause = false;
            }
                
            else
            {
                GetComponent<Image>().sprite = musicoff;
                AudioListener.pause = true;
            }     

        }
    }
}
