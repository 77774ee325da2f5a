// A plain stand-in for GraphicsUtils of Unity's PostProcessing package (not its code).
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }
    }
}
