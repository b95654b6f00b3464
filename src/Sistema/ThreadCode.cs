namespace Divine_Justice_Zero.Sistema
{
    using Microsoft.Xna.Framework;
    /// <summary>
    /// Metodos de acceso en threads por parte de Microsoft. Es necesario convertir estas funciones en this.FMètode
    /// para una correcta ejecución en threads
    /// </summary>
    public delegate void ThreadCode(GameTime gameTime);
}
