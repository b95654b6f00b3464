namespace Divine_Justice_Zero.GameLogic.Utils
{
    using System;
    using System.Collections.Generic;
    using Divine_Justice_Zero.GameLogic.Entities;
    using Divine_Justice_Zero.GameLogic.Entities.ShotTypes.Utils;
    using Divine_Justice_Zero.GameLogic.Entities.ShotTypes;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    using System.Xml;
    using System.Xml.Serialization;
    using System.IO;

    /// <summary>
    /// Clase que carga el escenario
    /// </summary>
    public class ScenarioLoader
    {
        /// <summary> Lista de Deco. Fondo </summary>
        public List<BgDeco> bgDeco;
        /// <summary> Lista de Enemigos </summary>
        public List<Enemies> enemies;
        /// <summary> Lista de Tipo de Enemigos </summary>
        public EnemyType[] enemyTypes;
        /// <summary> Lista de Tipo de Disparos </summary>
        public ShotTypes[] shotTypes;
        /// <summary> Textura de fondo adelantado </summary>
        public int layerFront;
        /// <summary> Textura de fondo atrasado </summary>
        public int layerBack;
        /// <summary>
        /// Carga el contenido del fondo
        /// </summary>
        /// <param name="id">Identificador del fondo</param>
        /// <returns>Fondo con sus decorados</returns>
        public Background LoadBackground(string id) 
        { 
            Background bg=new Background(id,layerFront,layerBack);
            int j=0;
            int k=0;
            for (int i = 0; i < bgDeco.Count; i++)
            {
                if (bgDeco[i].layer)
                {
                    if (!bgDeco[i].bgStick)
                    {
                        bg.addBgDeco(true, k++, new Vector2[] { new Vector2(bgDeco[i].posx, bgDeco[i].posy) }, bgDeco[i].speed); 
                    }
                    else
                    { 
                        bg.addBgDeco(true, k++, new Vector2[] { new Vector2(0, bgDeco[i].posy), new Vector2(bgDeco[i].posx, bgDeco[i].posy) }, bgDeco[i].speed); 
                    }
                }
                else
                {
                    if (!bgDeco[i].bgStick)
                    {
                        bg.addBgDeco(false, j++, new Vector2[] { new Vector2(bgDeco[i].posx, bgDeco[i].posy) }, bgDeco[i].speed);
                    }
                    else
                    {
                        bg.addBgDeco(false, j++, new Vector2[] { new Vector2(0, bgDeco[i].posy), new Vector2(bgDeco[i].posx, bgDeco[i].posy) }, bgDeco[i].speed);
                    }
                }
            }
            bgDeco.Clear();
            return bg;  
        }
        /// <summary>
        /// Crea los tipos de disparo definidos
        /// </summary>
        /// <returns>Lista de tipos de disparo</returns>
        public ShotType[] LoadShotTypes() 
        {
            ShotType[] list = new ShotType[shotTypes.Length];
            for (int i = 0; i < list.Length; i++) { list[i] = new ShotNormal(shotTypes[i].id, shotTypes[i].shotLimit, shotTypes[i].animation, shotTypes[i].speed,shotTypes[i].power); }
            shotTypes = null;
            return list;
        }
        /// <summary>
        /// Crea los enemigos del escenario
        /// </summary>
        /// <returns>Lista de objetos del escenario</returns>
        public List<ScenarioObject> LoadScenarioObject() 
        {
            List<ScenarioObject> so = new List<ScenarioObject>();
            Random ran = new Random();
            for (int i = 0; i < enemies.Count; i++)
            {
                so.Add(new EnemyNormal(ref enemyTypes[enemies[i].enemyType], enemies[i].moment, enemies[i].pos, ran.Next(60)));
            }
            enemies.Clear();
            return so;
        }
        /// <summary>
        /// Carga el archivo XML de definición del escenario
        /// </summary>
        /// <param name="filename">Nombre del fichero XML</param>
        /// <returns>Almacén de la estrucura del escenario</returns>
        public static ScenarioLoader Load(string filename)
        {
            Stream reader; //Onjeto de entrada del fichero
            try
            {
                //Abre el fichero
                reader = File.OpenRead(filename);
            }
            catch (FileNotFoundException e) //Si no puede abrir el fichero o no lo encuentra devuleve un nulo
            {
                System.Console.WriteLine("EntityList load error:" + e.Message);
                reader = null;
            }
            if (reader == null)
                return null;
            XmlSerializer serializer = new XmlSerializer(typeof(ScenarioLoader)); //Creación de un objeto ListLoader que almacene la lista cargada del XML
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            ScenarioLoader list;
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                list = (ScenarioLoader)serializer.Deserialize(xmlReader);
            }
            serializer = null; //se libeara al llamar al garbage collector
            reader.Close(); //Se cierra el fichero de entrada
            reader = null; //El reader también se libera en el GC
            return list;
        }
    }
}
