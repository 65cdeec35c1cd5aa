/*
 * Builds the camera and canvas adaption objects and binds each one to its root GameObject through
 * Visitor.Logic.BindAsset. RootCamera and RootCanvas then read back through those two objects.
 */
using UnityEngine;

namespace PrineBex
{
    public class AdaptionModule
    {
        public CameraAdaption cameraAdaption;
        public CanvasAdaption canvasAdaption;

        /// <summary>
        /// Create runs Init right away, so both properties work on the returned module; neither
        /// argument may be null, since Init reads its gameObject.
        /// </summary>
        public static AdaptionModule Create(Camera rootCamera, Canvas rootCanvas)
        {
            var module = new AdaptionModule();
            module.Init(rootCamera, rootCanvas);
            return module;
        }

        public void Init(Camera rootCamera, Canvas rootCanvas)
        {
            cameraAdaption = new CameraAdaption();
            Visitor.Logic.BindAsset(cameraAdaption, rootCamera.gameObject);

            canvasAdaption = new CanvasAdaption();
            Visitor.Logic.BindAsset(canvasAdaption, rootCanvas.gameObject);
        }

        public Camera RootCamera => cameraAdaption.Camera;

        public Canvas RootCanvas => canvasAdaption.Canvas;
    }
}
