/*
 * Builds the videos screen as six fixed category rows, each with a title, a "more" button and a
 * horizontal strip of that category's videos. GetItemViewType returns the position, so
 * OnCreateViewHolder receives the row index as viewType and filters the full list by tipo before
 * VideoListViewHolder.NewInstance builds the strip. OnBindViewHolder names the row and hooks its
 * button to OnClick, which filters again by the same index and opens a VideoList fragment. Row
 * order, tipo strings and titles must stay in step across these three methods.
 */
using Android.Support.V7.Widget;
using GalveVio.Models.Server.Noticias;
using Android.Widget;
using Android.Views;
using GalveVio.Droid.Views.ViewHolders;
using Android.Graphics;
using Android.Support.V4.App;
using GalveVio.Droid.Views.Noticias;
using Android.Support.V7.App;
using GalveVio.Droid.Views.YoutubePlayer;
using GalveVio.Models.Server.Videos;
using GalveVio.Droid.Views.Videos;
using Android.Content;
using System.Linq;

namespace GalveVio.Droid.Views.Adapters
{
    public class VideosListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// This is the full list from the server; each row and each "more" tap takes its own
        /// filtered copy.
        /// </summary>
        private VideosList videosList { get; set; }

        public VideosListAdapter(VideosList itemsList)
        {
            this.videosList = itemsList;
        }

        public override int ItemCount
        {
            // There are six rows whenever at least one video exists, even if some categories have
            // none, in which case that row's strip is empty. An empty list shows no rows at all.
            get { 
                if (this.videosList.Videos.Any()) {
                    return 6;
                }
                else {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Each position has its own view type and so its own holder, which gets its title and its
        /// "more" handler on its first bind only.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var view = holder as VideoListViewHolder;
            // A holder that already has a listener was bound before; adding a second Click handler
            // would open the list twice per tap.
            if (view.moreButton.HasOnClickListeners)
                return;

            if (position == 0)
            {
                view.SetTitulo("Destacado");
                // Each lambda passes a constant index, not the holder's position, so the button
                // always opens the category its row was created for.
                view.moreButton.Click += (sender, e) => OnClick(0);
            }
            else if (position == 1)
            {
                view.SetTitulo("Entrenamientos");
                view.moreButton.Click += (sender, e) => OnClick(1);
            }
            else if (position == 2)
            {
                view.SetTitulo("Highlights");
                view.moreButton.Click += (sender, e) => OnClick(2);
            }
            else if (position == 3)
            {
                view.SetTitulo("KO'S");
                view.moreButton.Click += (sender, e) => OnClick(3);
            }
            else if (position == 4)
            {
                view.SetTitulo("Motivacionales");
                view.moreButton.Click += (sender, e) => OnClick(4);
            }
			else if (position == 5)
			{
				view.SetTitulo("Peleas Completas");
                view.moreButton.Click += (sender, e) => OnClick(5);
			}
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_videolist, parent, false);
            // Example: for viewType 3 only the videos whose tipo is "kos" are kept and handed to
            // the row's horizontal adapter.
            VideosList videosList = new VideosList();
            if(viewType == 0){
                videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "semanal").ToList();
			}
			else if (viewType == 1)
			{
				videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "entrenamiento").ToList();
			}
			else if (viewType == 2)
			{
				videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "highlights").ToList();
			}
			else if (viewType == 3)
			{
				videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "kos").ToList();
			}
			else if (viewType == 4)
			{
				videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "motivational").ToList();
			}
			else if (viewType == 5)
			{
				videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "completas").ToList();
			}
            // The filtered list goes to the row's nested adapter at creation; binding later never
            // changes the strip's contents.
            return VideoListViewHolder.NewInstance(itemView, videosList);
        }


        /// <summary>
        /// Returning the position is what makes viewType equal the row index in OnCreateViewHolder,
        /// and it gives each category its own holder that is never reused for another.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        private void OnClick(int position)
        {

            VideosList videosList = new VideosList();
            string title = string.Empty;

            // With a null or empty list, the tap does nothing.
            if (this.videosList != null && this.videosList.Videos != null && this.videosList.Videos.Any()){
                // The branches are checked out of row order, but each index maps to the same tipo
                // as in OnCreateViewHolder. Titles come from VideoType names, except row 5, which
                // uses a literal.
                if (position == 0)
                {
                    videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "semanal").ToList();
                    title = VideoType.Destacados.ToString();
                }
                else if (position == 2)
                {
                    videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "highlights").ToList();
                    title = VideoType.Hightlighs.ToString();
                }
				else if (position == 3)
				{
					videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "kos").ToList();
                    title = VideoType.KOs.ToString();
				}
				else if (position == 1)
				{
					videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "entrenamiento").ToList();
                    title = VideoType.Entrenamientos.ToString();
				}
				else if (position == 4)
				{
					videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "motivational").ToList();
                    title = VideoType.Motivacional.ToString();
				}
				else if (position == 5)
				{
					videosList.Videos = this.videosList.Videos.FindAll(p => p.tipo == "completas").ToList();
					title = "Peleas Completas";
				}
                // VideoList receives the filtered videos and the title through SetInfo before it
                // is added over container_noticias with a back stack entry.
                VideoList videoList = new VideoList();
                videoList.SetInfo(videosList.Videos, title);
                FragmentTransaction transaction = ((AppCompatActivity)DroidApplication.currentActiviy).SupportFragmentManager.BeginTransaction();
                transaction.SetCustomAnimations(Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_from_left, Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_from_right);
                transaction.Add(Resource.Id.container_noticias, videoList);
                transaction.AddToBackStack("Pop");
                transaction.Commit();
            }
        }
    }
}
