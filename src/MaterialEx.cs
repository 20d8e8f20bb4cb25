/*
 * Loads shared materials by fixed names through PathManager and ResourcesManager, and briefly
 * swaps a renderer to a flash material. Each getter loads again on every call and returns null
 * when the resource is not found. DrawLitFlash builds on the flash and default getters.
 */
using System.Collections;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public static class MaterialEx
    {
        /// <summary>
        /// These are keys passed through PathManager.FindMaterialPath to get the path that
        /// ResourcesManager loads.
        /// </summary>
        private const string DEFAULT_LIT_PATH = "material_lit_default";
        private const string OUTLINE_LIT_PATH = "material_lit_outline";
        private const string FLASE_LIT_PATH = "material_lit_flash";
        private const string DEACTIVATE_PATH = "material_ui_image_deactivate";

        public static Material GetDefaultLitMaterial()
        {
            Material bakedLitMaterial = ResourcesManager.LoadResource<Material>(PathManager.FindMaterialPath(DEFAULT_LIT_PATH));
            if (bakedLitMaterial == null)
            {
                return null;
            }

            return bakedLitMaterial;
        }

        public static Material GetDeactivateMaterial()
        {
            Material bakedLitMaterial = ResourcesManager.LoadResource<Material>(PathManager.FindMaterialPath(DEACTIVATE_PATH));
            if (bakedLitMaterial == null)
            {
                return null;
            }

            return bakedLitMaterial;
        }

        public static Material GetOutlineLitMaterial()
        {
            Material bakedLitMaterial = ResourcesManager.LoadResource<Material>(PathManager.FindMaterialPath(OUTLINE_LIT_PATH));
            if (bakedLitMaterial != null)
            {
                return bakedLitMaterial;
            }

            return null;
        }

        public static Material GetFlashLitMaterial()
        {
            Material bakedLitMaterial = ResourcesManager.LoadResource<Material>(PathManager.FindMaterialPath(FLASE_LIT_PATH));
            if (bakedLitMaterial != null)
            {
                return bakedLitMaterial;
            }

            return null;
        }

        /// <summary>
        /// This is a coroutine, so it runs only when passed to StartCoroutine. It sets the flash
        /// material, waits 0.2 seconds of scaled game time, then sets the default lit material
        /// rather than whatever material the renderer had before. If either load fails, null is
        /// assigned.
        /// </summary>
        public static IEnumerator DrawLitFlash(this Renderer renderer)
        {
            renderer.material = GetFlashLitMaterial();

            yield return new WaitForSeconds(0.2f);

            renderer.material = GetDefaultLitMaterial();
        }
    }
}
