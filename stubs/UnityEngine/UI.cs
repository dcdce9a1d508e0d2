// Sustituto sencillo de la interfaz de Unity: textos, imagenes y botones, sin dibujarlos.
namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	/// <summary>
	/// Has no onClick, unlike Unity.
	/// </summary>
	public class Button : Component {
	}
}

//MainMenu nombra este espacio sin usar nada de el.
namespace UnityEngine.SocialPlatforms {
	class Vacio {
	}
}
