/*
 * Has no named members; default(Category) is still 0.
 */
namespace ZalsaTia.GameObjects
{
    public enum Category
    {
    }
}
