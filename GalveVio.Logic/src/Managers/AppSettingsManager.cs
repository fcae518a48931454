/*
 * Singleton cache of the four server lists that stores each one as JSON through an IAppSettings
 * store. SetUpAppSettingsLogicManager must run after the Unity container is set, and before Load,
 * LoadString or any non-null property assignment, because all of them use the resolved settings
 * field. Load restores the lists from saved JSON, and the loaders assign freshly fetched lists to
 * the properties, which write them back.
 */
using GalveVio.Models.Server.Noticias;
using GalveVio.Models.Server.Rankings;
using GalveVio.Models.Server.Veladas;
using GalveVio.Models.Server.Videos;
using GalveVio.Services.AppSettings;
using Unity;
using Newtonsoft.Json;

namespace GalveVio.Logic.Managers
{
	public class AppSettingsManager
	{
		private IAppSettings settings;

		public static AppSettingsManager Instance {
			get { return instance; }
		}

		/// <summary>
		/// Starts empty so readers get a usable list before Load or a fetch fills it.
		/// </summary>
		private NoticiasList noticias = new NoticiasList();

		public NoticiasList Noticias {
			get { return noticias; }
			// A null value only clears the in-memory list and leaves the stored JSON untouched, so
			// a later Load brings the old list back.
			set { 
				noticias = value;
				if (value != null) {
					SaveString (AppSettingsType.Noticias.ToString (), JsonConvert.SerializeObject (value)); 
				}
			}
		}

		private VideosList videos = new VideosList();

		public VideosList Videos {
			get { return videos; }
			set { 
				videos = value;
				if (value != null) {
					SaveString (AppSettingsType.Videos.ToString (), JsonConvert.SerializeObject (value)); 
				}
			}
		}

		private RankingsList ranking = new RankingsList();

		public RankingsList Rankings {
			get { return ranking; }
			set { 
				ranking = value;
				if (value != null) {
					SaveString (AppSettingsType.Ranking.ToString (), JsonConvert.SerializeObject (value)); 
				}
			}
		}

		private VeladasList veladas = new VeladasList();

		public VeladasList Veladas {
			get { return veladas; }
			set { 
				veladas = value;
				if (value != null) {
					SaveString (AppSettingsType.Veladas.ToString (), JsonConvert.SerializeObject (value)); 
				}
			}
		}

		public void SetUpAppSettingsLogicManager ()
		{
			// Resolves the store from the global container; until this runs, settings is null.
			settings = Container.UnityContainer.Resolve<IAppSettings> ();
		}

		public string LoadString (string keyToLoad)
		{
			return settings.LoadString (keyToLoad);
		}

		#region Private Methods
		//Load AppSettings With Current Values
		public void Load ()
		{
			// Keys are the enum names; blank or missing JSON keeps the current list, and the
			// backing fields are written directly so loading does not save the same data again.
			var json = settings.LoadString (AppSettingsType.Noticias.ToString ());
			if (!string.IsNullOrWhiteSpace (json)) {
				noticias = JsonConvert.DeserializeObject<NoticiasList> (json);
			}

			var jsonVideos = settings.LoadString (AppSettingsType.Videos.ToString ());
			if (!string.IsNullOrWhiteSpace (jsonVideos)) {
				videos = JsonConvert.DeserializeObject<VideosList> (jsonVideos);
			}

			var jsonRanking = settings.LoadString (AppSettingsType.Ranking.ToString ());
			if (!string.IsNullOrWhiteSpace (jsonRanking)) {
				ranking = JsonConvert.DeserializeObject<RankingsList> (jsonRanking);
			}

			var jsonVeladas = settings.LoadString (AppSettingsType.Veladas.ToString ());
			if (!string.IsNullOrWhiteSpace (jsonVeladas)) {
				veladas = JsonConvert.DeserializeObject<VeladasList> (jsonVeladas);
			}
		}

		/// <summary>
		/// Eagerly created when the type initializes, so Instance never returns null.
		/// </summary>
		private static readonly AppSettingsManager instance = new AppSettingsManager ();

		void SaveString (string keyToSave, string stringToSave)
		{
			// Both loading and saving go through the same resolved store under the same enum-name
			// keys.
			settings.Save (keyToSave, stringToSave);
		}
		#endregion
	}
}
