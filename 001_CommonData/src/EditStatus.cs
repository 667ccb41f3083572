/*
 * Groups three edit flags, Edited, IsNew and ToBeRemoved; Reset clears all three to false.
 */
namespace CommonData
{
    public class EditStatus
    { 
        public void Reset()
        {
            this.Edited = false;
            this.IsNew = false;
            this.ToBeRemoved = false;
        }

        public bool Edited;
        public bool IsNew;
        public bool ToBeRemoved;
    } 
}
