using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Music toggle; the on or off state lives in PlayerPrefs under MUSIC_ON, 1 for on and 0 for off.
/// </summary>
public class soundButton : MonoBehaviour {

    //Nuestro script para el boton de musica/sonido
    private AudioSource musicaFondo;
    private Image imagen;

    public Sprite imagenON;
    public Sprite imagenOFF;

    //Inicializamos las variables que usaremos
    public void Start()
    {
        musicaFondo =  GetComponent<AudioSource>();
        imagen = GetComponent<Image>();

        
        // An unset key reads 0, so music starts paused on the first run.
        if (PlayerPrefs.GetInt("MUSIC_ON") == 0) //Comprobamos si la musica ha de estar sonando o no a traves del SO y no con las globalvariables.
        {
            musicaFondo.Pause();
            imagen.sprite = imagenOFF;
        }
        else
            imagen.sprite = imagenON;
    }

    //Desde el propio boton en el menu pulsamos y pausamos y reanudamos la musica
    public void clickSoundButton()
    {
        // The choice is saved on each click so the next scene start reads it.
        if (musicaFondo.isPlaying)
        {
            musicaFondo.Pause();
            imagen.sprite = imagenOFF;
            PlayerPrefs.SetInt("MUSIC_ON", 0);
        }
        else
        {
            musicaFondo.Play();
            imagen.sprite = imagenON;
            PlayerPrefs.SetInt("MUSIC_ON", 1);
        }
    }
}
