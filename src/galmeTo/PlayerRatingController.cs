/*
 * Fills the page with a player's computed actual and potential ratings for each role. load and
 * save have empty bodies, so loadRating is the entry point: it picks either the general-role path
 * or the positional-role path. Each path makes sure the scouting data is initialised and wraps the
 * player in a PlayerStatic. It then asks Scout for a rating for every value of its role enum and
 * writes both numbers into elements whose ids come from a prefix plus the role name. Both paths
 * finish by running the same first script, followed by one script specific to the path.
 */
using System;
using MonoMac.AppKit;
using MonoMac.WebKit;
using ZalsaTia.GameObjects;
using ZalsaTia.Scouting;
using FMRTE_MacOS;

namespace galmeTo
{
    class PlayerRatingController : FMRTEController
    {
        private Player currentP = null;
		
		// this class has a listener of save game button click event. when the user decides to save the whole game
		public SaveGameButtonClickListener saveGameListener = new SaveGameButtonClickListener();

        /// <summary>
        /// The base receives the player's memory address as a string id. initUI runs right after
        /// the fields are set.
        /// </summary>
        internal PlayerRatingController(Player p, DomHtmlDocument parentIFrame, WebScriptObject s, ITopBarLinks topBarLinks)
            : base(string.Empty + p.MemoryAddress, s, topBarLinks)
        {
            try
            {
                iframe = parentIFrame;
                currentP = p;
                initUI();
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                MessageBox.Show(StringResolver.ResolveString(982771498) + e.Message);
            }
        }

        internal void Dispose()
        {
            try
            {

            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                MessageBox.Show(StringResolver.ResolveString(982771498) + e.Message);
            }
        }

        private void initUI()
        {
            try
            {
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                MessageBox.Show(StringResolver.ResolveString(982771537) + e.Message);
            }
        }

        public override void load()
        {
        }

        /// <summary>
        /// true selects the general roles and false selects the detailed positional roles.
        /// </summary>
        public void loadRating(bool isGeneralRating)
        {
            if (isGeneralRating)
            {
                InitGeneralRating();
            }
            else
            {
                InitPositionalRating();
            }
        }

        #region RATINGS

        // POSITIONAL RATINGS
        private void InitPositionalRating()
        {
            try
            {
                PlayerPositionalRating playerNecessaryRating = null;
                // This runs in both paths because either one may be called first. Scout is
                // initialised only while GeneralPositions is null.
                if (Scout.GeneralPositions == null)
                    Scout.InitScout();

                string actualRating = string.Empty;
                string potentialRating = string.Empty;

                // This is passed by ref, so Scout.getPositionalPositionRating can replace the
                // instance that later roles use.
                PlayerStatic conJogador = new PlayerStatic(this.currentP);

                // Every value of EnumPlayerPositions yields one rating. The enum name becomes part
                // of the element id.
                foreach (EnumPlayerPositions role in Enum.GetValues(typeof(EnumPlayerPositions)))
                {
                    playerNecessaryRating = Scout.getPositionalPositionRating(ref conJogador, role);
                    // Actual and potential ratings use the same format string, so both cells show
                    // numbers the same way.
                    actualRating = string.Empty + string.Format(StringResolver.ResolveString(982773891), playerNecessaryRating.ActualRating);
                    potentialRating = string.Format(StringResolver.ResolveString(982773891), playerNecessaryRating.PotentialRating);

                    setHTMLElementValue(StringResolver.ResolveString(982771584) + role, actualRating);
                    // The potential cell's id is the actual cell's id plus a fixed suffix.
                    setHTMLElementValue(StringResolver.ResolveString(982771584) + role + StringResolver.ResolveString(982771600), potentialRating);

                }
                conJogador = null;
                // The first script is shared with the general path. The second script differs
                // between the two paths.
                executarJS(StringResolver.ResolveString(982771610));
                executarJS(StringResolver.ResolveString(982771643));
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                throw e;
            }
        }

        // GENERAL RATINGS
        private void InitGeneralRating()
        {
            try
            {
                PlayerRating playerNecessaryRating = null;
                if (Scout.GeneralPositions == null)
                    Scout.InitScout();

                string actualRating = string.Empty;
                string potentialRating = string.Empty;
                // This wraps the player the same way as the positional path. It too is passed by
                // ref to Scout.getGeneralPositionRating.
                PlayerStatic conJogador = new PlayerStatic(this.currentP);
                actualRating = string.Empty;
                potentialRating = string.Empty;

                foreach (EnumPlayerGeneralPositions role in Enum.GetValues(typeof(EnumPlayerGeneralPositions)))
                {
                    playerNecessaryRating = Scout.getGeneralPositionRating(ref conJogador, role);
                    actualRating = string.Empty + string.Format(StringResolver.ResolveString(982773891), playerNecessaryRating.ActualRating);
                    potentialRating = string.Format(StringResolver.ResolveString(982773891), playerNecessaryRating.PotentialRating);

                    // General-role ids use their own prefix but the same suffix rule for the
                    // potential cell.
                    setHTMLElementValue(StringResolver.ResolveString(982771679) + role, actualRating);
                    setHTMLElementValue(StringResolver.ResolveString(982771679) + role + StringResolver.ResolveString(982771600), potentialRating);
                }
                conJogador = null;
                executarJS(StringResolver.ResolveString(982771610));
                executarJS(StringResolver.ResolveString(982771689));
            }
            catch (Exception e)
            {
                ErrorLogger.createErrorLog(e);
                throw e;
            }
        }
        #endregion


        public override void save()
        {

        }
    }
}
