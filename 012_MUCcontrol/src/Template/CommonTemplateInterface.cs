/*
 * Finished() raises the static OnFinished event to every subscribed handler, and does nothing when
 * none are attached.
 */
namespace MUCcontrol.Template
{
    public class CommonTemplateInterface
    {
        public delegate void OnFinishedDelegate();
        public static event OnFinishedDelegate OnFinished;
        public static void Finished() { if (OnFinished != null) OnFinished(); }
    }
}
