/*
 * Tells a note apart from an addition; NOTES is 0 and ADDITION is 1.
 */
namespace PosFastFood.Screens.notes
{
    enum NotesType
    {
        NOTES , ADDITION
    }
}
