// Stand-in for UnityEngine.Rendering.RenderPipelineManager (Unity engine): the render-pipeline frame events. At
// the end of each frame the stand-in "renders" every active camera in depth order: beginFrameRendering, then per
// camera beginCameraRendering and endCameraRendering, then endFrameRendering.
using System;

namespace UnityEngine.Rendering
{
    public static class RenderPipelineManager
    {
        public static event Action<ScriptableRenderContext, Camera[]> beginFrameRendering;
        public static event Action<ScriptableRenderContext, Camera[]> endFrameRendering;
        public static event Action<ScriptableRenderContext, Camera> beginCameraRendering;
        public static event Action<ScriptableRenderContext, Camera> endCameraRendering;

        static RenderPipelineManager()
        {
            Engine.FrameEnded += RenderFrame;
        }

        private static void RenderFrame()
        {
            if (beginFrameRendering == null && endFrameRendering == null && beginCameraRendering == null && endCameraRendering == null)
            {
                return;
            }
            var context = new ScriptableRenderContext();
            Camera[] cameras = Camera.allCameras;
            beginFrameRendering?.Invoke(context, cameras);
            foreach (Camera camera in cameras)
            {
                if (camera == null)
                {
                    continue;
                }
                beginCameraRendering?.Invoke(context, camera);
                endCameraRendering?.Invoke(context, camera);
            }
            endFrameRendering?.Invoke(context, cameras);
        }
    }
}
