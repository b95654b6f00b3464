namespace Divine_Justice_Zero.Screens
{
    using System;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Xna.Framework.Audio;
    using Divine_Justice_Zero.Sistema;

    /// <summary>
    /// Pantalla de Juego principal
    /// </summary>
    class GameScreen:Screen
    {
        /// <summary> Gestor de threads </summary>
        private ThreadManager threadManager;
        /// <summary> Escenario que se esta ejecutando </summary>
        private Divine_Justice_Zero.GameLogic.Scenario scen;
        /// <summary> Eventos de la pantalla </summary>
        private EventScreen eventScreen;

        /// <summary>
        /// Constructor de pantalla de Juego
        /// </summary>
        /// <param name="parent">Pasa el screenManager a Screen</param>
        public GameScreen(ScreenManager parent)
            :base(parent)
        { 
            // The thread manager exists from construction, so ScenStart can register CheckScen
            // before or during LoadContent.
            threadManager = new ThreadManager();
            
            eventScreen = new EventScreen(this);
        }
        /// <summary>
        /// Publica el contenido del juego
        /// </summary>
        /// <param name="content">Content Manager del Juego</param>
        /// <param name="sp">SpriteBatch común</param>
        public override void LoadContent(ref ContentManager content, ref SpriteBatch sp)
        {
            base.LoadContent(ref content, ref sp);
            // The scenario comes from the screen manager, so its state, including IsPaused,
            // outlives this screen.
            scen = screenManager.GetScenario();
            // A fresh start loads the level's events and does not register CheckScen here. A
            // resumed scenario skips the events and registers CheckScen at once.
            if (!scen.IsPaused)
            {
                //Carga los eventos de la pantalla para el nivel actual
                eventScreen.SetEvent(scen.Id);
                eventScreen.LoadContent(ref content, ref sp);
            }
            else
                ScenStart();
            // The scenario loads its content on both paths.
            scen.LoadContent(ref content, ref sp);
            
            // These checks are handed to threadManager, which Update advances every frame. They
            // act on scen outside scen.Update.
            threadManager.AddThread(new ThreadCode(CheckActiveObj), 90, 3);
            threadManager.AddThread(new ThreadCode(ParticleUpdate), 15, 5);
            threadManager.AddThread(new ThreadCode(CheckPlayer), 150, 4);
            threadManager.AddThread(new ThreadCode(CheckPlayerShot), 250, 4);
        }
        /// <summary>
        /// Descarga los objetos
        /// </summary>
        public override void UnloadContent()
        {
            if (threadManager != null) threadManager.Dispose();
            base.UnloadContent();
            scen.UnloadContent();
        }
        /// <summary>
        /// Actualiza la pantalla de juego
        /// </summary>
        /// <param name="accio">Dataprovider de input</param>
        /// <param name="gTime">gameTime</param>
        public override void Update(ref InputManager accio, ref GameTime gTime)
        {
            // The scenario updates first, then the threaded checks, then the events. The pause
            // test comes last, so the frame's work completes before the switch.
            scen.Update(ref accio, ref gTime);

            threadManager.Update(ref gTime);
            eventScreen.Update(ref accio,ref gTime);
            //Detecta si se ha presionado en botón de pausa antes de acabar el juego
            if (accio.Start||accio.Back||Guide.IsVisible)
            {
                scen.IsPaused = true;
                screenManager.SetNextScreen(2,5);
            }
        }
        /// <summary>
        /// Coloca el gameScreen en modo apto para hacer los cálculos en modo thread
        /// </summary>
        public void ScenStart()
        {
            threadManager.AddThread(new ThreadCode(CheckScen), 500, 5);
        }
        /// <summary>
        /// Comprueba el final del escenario 
        /// </summary>
        /// <param name="gTime">Tiempo de Juego</param>
        public void CheckScen(GameTime gTime)
        {
            // Any exception from the end check is dropped and does not reach threadManager.
            try
            {
                scen.CalcMoment();
                if (scen.IsFinished)
                {
                    //Si se ha acabado el escenario, quedan vidas y no es versión de prueba se va a una pantalla, si no a la otra
                    if (scen.Player.Param.Life > 0 && !Guide.IsTrialMode)
                    {
                        screenManager.SetNextScreen(5, 10);
                    }
                    else
                    {
                        screenManager.SetNextScreen(6, 10);
                    }
                    // The marketplace call has its own try, so a failure there cannot affect the
                    // screen change already requested.
                    try
                    {
                        if (Guide.IsTrialMode)
                            Guide.ShowMarketplace(InputManager.GetPlayerIndex());
                    }
                    catch { }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Comprobar las colisiones de los disparos del jugador
        /// </summary>
        /// <param name="gTime">Tiempo de Juego</param>
        public void CheckPlayerShot(GameTime gTime)
        {
            // These wrappers adapt scen methods to the ThreadCode signature; gTime is unused by
            // some of them.
            scen.CheckPlayerShot();
        }
        /// <summary>
        /// Comprueba los estados de los objetos
        /// </summary>
        /// <param name="gTime">Tiempo de Juego</param>
        public void CheckActiveObj(GameTime gTime)
        {
            scen.CheckActiveObj(gTime);
        }
        /// <summary>
        /// Actualiza las partículas del escenario
        /// </summary>
        /// <param name="gTime">Tiempo de Juego</param>
        public void ParticleUpdate(GameTime gTime)
        {
            scen.ParticleUpdate(ref gTime);
        }
        /// <summary>
        /// Comprueba el estado del jugador
        /// </summary>
        /// <param name="gTime">Tiempo de Juego</param>
        public void CheckPlayer(GameTime gTime)
        {
            scen.CheckPlayer();
        }
        /// <summary>
        /// Pinta el gameScteen
        /// </summary>
        /// <param name="sp">SpriteBatch común</param>
        public override void Draw(ref SpriteBatch sp)
        {
            // An exception while drawing is dropped, so the frame may be left partly drawn rather
            // than stopping the game.
            try
            {
                scen.Draw(ref sp);
                eventScreen.Draw(ref sp);
            }
            catch (Exception) {
            }
        }
    }
}
