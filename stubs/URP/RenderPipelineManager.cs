// Stand-in for UnityEngine.Rendering.RenderPipelineManager (Unity engine): the render-pipeline camera event. At
// the end of each frame the stand-in "renders" every active camera in depth order, raising beginCameraRendering
// for each.
using System;

namespace UnityEngine.Rendering
{
    public static class RenderPipelineManager
    {
        public static event Action<ScriptableRenderContext, Camera> beginCameraRendering;

        static RenderPipelineManager()
        {
            Engine.FrameEnded += RenderFrame;
        }

        private static void RenderFrame()
        {
            if (beginCameraRendering == null)
            {
                return;
            }
            var context = new ScriptableRenderContext();
            foreach (Camera camera in Camera.allCameras)
            {
                if (camera == null)
                {
                    continue;
                }
                beginCameraRendering.Invoke(context, camera);
            }
        }
    }
}
