using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

using Divine_Justice_Zero.Screens;
using Divine_Justice_Zero.GameLogic;
using Divine_Justice_Zero.GameLogic.Entities;
using Divine_Justice_Zero.GameLogic.Entities.Utils;
using Divine_Justice_Zero.GameLogic.Effects;

namespace Divine_Justice_Zero.Sistema
{
    class ScreenManager
    {
        private Game game;

        /// <summary>
        /// Component de la pantalla que capturarà els inputs necessaris pel game manager
        /// </summary>
        private InputManager inputManager;

        private SpriteBatch sp;
        private ContentManager content;

        private GamerServicesComponent gsc;

        private BlurManager blurManager;
        private Vector4 fadeColor = Vector4.Zero;

        private Scenario scen;

        /// <summary>
        /// Llista de pantalles disponibles en el joc
        /// </summary>
        private List<Screen> screens;

        /// <summary>
        /// Pantalla actual
        /// </summary>
        private Screen current = null;

        /// <summary>
        /// Pantalla a saltar cuan s'acabi fadeTime
        /// </summary>
        private Screen next = null;

        private float fadeTime;
        private float fade;
        private int currentStage;
        private string[,] stages;


        /// <summary>
        /// Constructora del ScreenManager
        /// </summary>
        /// <param name="game"></param>
        public ScreenManager(Game game)
        {
            this.game = game;
            this.game.IsFixedTimeStep = false;

            this.gsc = new GamerServicesComponent(this.game);

            //inicialització del component de captura dels inputs
            inputManager = new InputManager();
            this.screens = new List<Screen>();
            screens.Add(new MainScreen(this));
            screens.Add(new OptionScreen(this));
            screens.Add(new PauseScreen(this));
            screens.Add(new SelectionScreen(this, 6));
            screens.Add(new GameScreen(this));
            screens.Add(new ScoreScreen(this));
            screens.Add(new GOverScreen(this));

            stages = new string[6, 6] {
                {"Espai", "Ciutat", "Industrial", "Cel", "Nubols", "Espai2"},
                {"Industrial", "Espai", "OutCity", "Nubols", "Ciutat", "Industrial2"},
                {"Ciutat", "OutCity", "Espai", "Glaciar", "Espai2", "Ciutat2"},
                {"Glaciar", "Cel", "Espai2", "Industrial2", "Ciutat", "Industrial"},
                {"Industrial2", "Espai2", "OutCity", "Ciutat2", "Cel", "Glaciar"},
                {"Espai2", "Glaciar", "Industrial2", "Ciutat", "Ciutat2", "Nubols"}
            };

            next = screens[0];
            fadeTime = 1f;
            fade = 0.5f;
        }
        public void Dispose(object sender, EventArgs a)
        {
            MusicManager.Stop();
        }

        /// <summary>
        /// Carregar el contingut de la pantalla actual.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="sp"></param>
        public void LoadContent(ContentManager content, SpriteBatch sp)
        {
            this.content = content;
            this.sp = sp;
            next.LoadContent(ref content, ref sp);
            this.blurManager = new BlurManager(sp.GraphicsDevice, content.Load<Effect>("Effects/Blur"), 512, 512);
        }

        /// <summary>
        /// Actualitza la pantalla actual.
        /// </summary>
        /// <param name="gTime"></param>
        public void Update(ref GameTime gTime)
        {

            //Recollim els inputs
            inputManager.Update();

            //Actualitzem el component gsc
            this.gsc.Update(gTime);

            if (fade > 0)
            {
                fade -= 0.1f;
                if (next != null && fade < this.fadeTime * 0.5f)
                {
                    next.LoadContent(ref content, ref sp);
                    if (current != null)
                        current.UnloadContent();
                    current = next;
                    next = null;
                }
            }

            if (current != null && next == null)
            {
                current.Update(ref inputManager, ref gTime);
            }

        }
        /// <summary>
        /// Mètode per activar execució de pantalla a mostrar i fadeTime de precarrega
        /// </summary>
        /// <param name="state"></param>
        /// <param name="time"></param>
        public bool SetNextScreen(Int32 state, Int32 time)
        {
            if (next == null)
            {
                next = this.screens[state];
                fade = fadeTime = time;
                return true;
            }
            return false;
        }



        /// <summary>
        /// Mètode per a iniciar una nova partida des de 0, és a dir, stage 0
        /// </summary>
        /// <param name="flag"></param>
        public void NewPlay(Int32 flag)
        {
            this.currentStage = 0;
            NextScenario(new Player("Daldenia", new Faction(flag)));
        }

        /// <summary>
        /// Mètode per a canviar de stage i per llançar la pantalla de GAME
        /// </summary>
        /// <param name="player"></param>
        public void NextScenario(Player player)
        {
            if (scen != null)
                this.scen.UnloadContent();
            player.Reset();
            if (this.currentStage < 6)
            {
                scen = new Scenario(this.stages[player.Faction.Id, this.currentStage], player);
                this.currentStage++;
                SetNextScreen(0x04, 10);
            }
            else//fi de la partida de battle level hecho ->'nextscen' 'Game Finished'.
            {
                SetNextScreen(0x06, 10);
            }

        }

        /// <summary>
        /// Getter del stage actual
        /// </summary>
        /// <returns></returns>
        public Scenario GetScenario()
        {
            return this.scen;
        }
        public Player GetPlayer()
        {
            return this.scen.Player;
        }

        /// <summary>
        /// Dibuixa el contingut de la pantalla
        /// </summary>
        /// <param name="sp">Element per a gestionar la pintada</param>
        public void Draw(ref SpriteBatch sp)
        {
            sp.GraphicsDevice.Clear(Color.Black);
            if (current != null)
                current.Draw(ref sp);

            if (fade > 0)
            {
                float t = this.fadeTime * 0.5f;
                fadeColor.W = 1.25f * (1f - (System.Math.Abs(this.fade - t) / t));
                sp.GraphicsDevice.DepthStencilState = DepthStencilState.None;
                sp.GraphicsDevice.BlendState = BlendState.AlphaBlend;
                blurManager.RenderScreenQuad(sp.GraphicsDevice, BlurTechnique.Color, null, fadeColor);
                sp.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                sp.GraphicsDevice.BlendState = BlendState.Opaque;
            }
        }

        /// <summary>
        /// Finalitza el joc
        /// </summary>
        public void Exit()
        {
            game.Exit();
        }
    }
}
