/*
 * A single-method callback interface; implementers react to CustomFavoritesUpdated.
 */
namespace FMRTE_Core.Managers
{
    internal interface IWebCallbacks
    {
        void CustomFavoritesUpdated();
    }
}
