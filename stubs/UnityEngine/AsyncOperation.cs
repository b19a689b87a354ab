// Stand-in for Unity's UnityEngine.AsyncOperation: a scene loading in the background. It reaches
// 0.9 on the next frame and waits there until allowSceneActivation lets it finish.
namespace UnityEngine
{
    public sealed class AsyncOperation : YieldInstruction
    {
        internal bool isDone;
        internal float progressValue;

        public bool allowSceneActivation { get; set; } = true;

        public float progress
        {
            get { return progressValue; }
        }
    }
}
