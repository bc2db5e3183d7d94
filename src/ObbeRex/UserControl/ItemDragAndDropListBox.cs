/*
 * Fixes DragAndDropListBox's type parameter to LayerItem, giving a non-generic class with the same
 * drag behaviour.
 */
using ObbeRex.Entity;
namespace ObbeRex.UserControl
{
    public class ItemDragAndDropListBox : DragAndDropListBox<LayerItem>
    {
        public ItemDragAndDropListBox()
            : base()
        {
        }
    }
}
