namespace Divine_Justice_Zero.Screens.Utils
{
    using Divine_Justice_Zero;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// Clase que implementa una opción del Menú (visual)
    /// </summary>
public class MenuItem 
{
    //Variables de la clase a las que no se puede acceder desde fuera de la clase
	SpriteFont _font;           //Fuente usada para pintar la opción
    /// <summary>
    /// Name is the identifier used by menu logic, while Text is only displayed, so Text can change
    /// without affecting option handling.
    /// </summary>
    string _text = "";          //Texto de la opción
    string _name = "";          //Identificacior interno de la opción
    Vector2 _position = Vector2.Zero;//Posición de pintado de la opción
    Color _baseColor;           //Color base de la opción
    Color _selectedColor;       //Color de la opción cuando se selecciona con el cursor
    bool _selected; 

    /// <summary>
    /// Indica si la opción está seleccionada o no, en cuyo caso tomará el color _selectedColor
    /// </summary>
    public bool Selected
    {
        // Setting Selected has no other effect. Keeping a single option selected is up to the
        // caller.
        get { return _selected; }
        set { _selected = value; }
    }
    /// <summary>
    /// Texto de la opción (lectura y escritura)
    /// </summary>
    public string Text
    {
        get { return _text; }
        set { _text = value; }
    }
    /// <summary>
    /// Permite almacenar y leer el nombre de la opción
    /// </summary>
    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="name">Nombre de la opción</param>
    /// <param name="text">Texto de la opción</param>
    /// <param name="font">Fuente de la opción</param>
    /// <param name="position">Posición a pintar</param>
    /// <param name="baseColor">Color Base</param>
    /// <param name="selectedColor">Color Seleccioado</param>
    /// <param name="selected">Estado de Seleccion</param>
    public MenuItem(string name,string text,SpriteFont font, Vector2 position, Color baseColor, Color selectedColor,bool selected)
    {
        _name = name;
        _text = text;
        _font = font;
        _position = position;
        _baseColor = baseColor;
        _selectedColor = selectedColor;
        _selected = selected;
    }
    /// <summary>
    /// Pinta la opción del menú en pantalla
    /// </summary>
    /// <param name="spriteBatch">SpriteBatch donde pintar la opción</param>
    public void Draw(ref SpriteBatch spriteBatch)
    {
        // A selected option is prefixed with "*" and uses _selectedColor. Both branches draw a
        // blue copy one pixel right and down first as a shadow, so it must come before the main
        // text.
        if (_selected)
        {
            spriteBatch.DrawString(_font, "*" + _text, new Vector2(_position.X + 1f, _position.Y + 1f), Color.Blue);
            spriteBatch.DrawString(_font, "*" + _text, _position, _selectedColor);
        }
        else
        {
            spriteBatch.DrawString(_font, _text, new Vector2(_position.X + 1f, _position.Y + 1f), Color.Blue);
            spriteBatch.DrawString(_font, _text, _position, _baseColor);
        }
    }
}
}
