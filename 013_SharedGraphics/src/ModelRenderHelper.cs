/*
 * Draws XNA Models with a camera and swaps the effects their mesh parts use. Each RenderModel
 * overload copies the model's absolute bone transforms, sets World to a mesh's parent-bone
 * transform times the caller's world matrix, sets View and Projection from the camera, picks a
 * technique and draws the mesh. ChangeEffectUsedByModel replaces BasicEffect instances with
 * configured clones of one given effect.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Diagnostics;

namespace Shared.Graphics
{
    public class ModelRenderHelper
    {
        /// <summary>
        /// Every effect must offer techniqueName; this is checked only by a debug assertion.
        /// </summary>
        public static void RenderModel(string techniqueName, BaseCamera camera, Model model, Matrix worldTrans)
        {
            Debug.Assert(camera != null && model != null, "The camera or the model can't be null!");

            // declare and assign the bone transformation array
            Matrix[] boneTrans = new Matrix[model.Bones.Count];
            // Absolute transforms fold each bone with its parents, so meshes nested under other
            // bones land in place.
            model.CopyAbsoluteBoneTransformsTo(boneTrans);

            // render model
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // Bone transform comes first because XNA matrices act on row vectors: the mesh
                    // is placed within the model before worldTrans moves the whole model.
                    effect.Parameters["World"].SetValue(boneTrans[mesh.ParentBone.Index] * worldTrans);
                    effect.Parameters["View"].SetValue(camera.ViewMatrix);
                    effect.Parameters["Projection"].SetValue(camera.ProjMatrix);
                    Debug.Assert(effect.Techniques[techniqueName] != null, "Technique " + techniqueName + " not available for the skid marks!");
                    effect.CurrentTechnique = effect.Techniques[techniqueName];
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Orientation comes before translation, so the model turns about its own origin before
        /// moving; the technique kept is the one the first mesh's first effect already uses.
        /// </summary>
        public static void RenderModel(BaseCamera camera, Model model, Vector3 position, Matrix orientation)
        {
            Matrix orientationAndPosition = orientation * Matrix.CreateTranslation(position);
            string techniqueName = model != null && model.Meshes.Count > 0 ? model.Meshes[0].Effects[0].CurrentTechnique.Name : "";
            RenderModel(techniqueName, camera, model, orientationAndPosition);
        }

        /// <summary>
        /// An effect lacking techniqueName keeps its current technique instead of failing an
        /// assertion.
        /// </summary>
        public static void RenderModel(BaseCamera camera, Model model, string techniqueName, Matrix worldTrans)
        {
            Debug.Assert(camera != null && model != null, "The camera or the model can't be null!");

            // declare and assign the bone transformation array
            Matrix[] boneTrans = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(boneTrans);

            // render model
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    EffectTechnique technique = effect.Techniques[techniqueName];
                    if (technique != null)
                    {
                        effect.CurrentTechnique = technique;
                    }
                    effect.Parameters["World"].SetValue(boneTrans[mesh.ParentBone.Index] * worldTrans);
                    effect.Parameters["View"].SetValue(camera.ViewMatrix);
                    effect.Parameters["Projection"].SetValue(camera.ProjMatrix);
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// effectMapping makes an effect shared by several parts get cloned only once; other effect
        /// types map to themselves so the final lookup finds them too.
        /// </summary>
        public static void ChangeEffectUsedByModel(Model model, Effect replacementEffect)
        {
            Dictionary<Effect, Effect> effectMapping = new Dictionary<Effect, Effect>();
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    // The exact type test means BasicEffect subclasses are kept, not replaced.
                    if (effect.GetType() == typeof(BasicEffect))
                    {
                        BasicEffect basicEffect = (BasicEffect)effect;
                        Effect newEffect;
                        if (!effectMapping.ContainsKey(basicEffect))
                        {
                            newEffect = replacementEffect.Clone();
                            newEffect.Parameters["Texture"].SetValue(basicEffect.Texture);
                            newEffect.Parameters["TextureEnabled"].SetValue(basicEffect.TextureEnabled);
                            // The diffuse color is widened to a Vector4 with alpha 1.
                            newEffect.Parameters["DiffuseColor"].SetValue(new Vector4(basicEffect.DiffuseColor, 1));
                            // When the deferred techniques exist, an untextured effect gets the
                            // color technique; otherwise the clone keeps the technique it was
                            // cloned with.
                            if (newEffect.Techniques["DeferredRenderingTexture"] != null)
                            {
                                if (basicEffect.Texture == null)
                                {
                                    newEffect.CurrentTechnique = newEffect.Techniques["DeferredRenderingColor"];
                                }
                                else
                                {
                                    newEffect.CurrentTechnique = newEffect.Techniques["DeferredRenderingTexture"];
                                }
                            }
                            effectMapping.Add(basicEffect, newEffect);
                        }
                    }
                    else
                    {
                        if (!effectMapping.ContainsKey(effect))
                        {
                            effectMapping.Add(effect, effect);
                        }
                    }
                }
                foreach (ModelMeshPart part in mesh.MeshParts)
                {
                    // Every part's effect appears in mesh.Effects, so it was mapped above.
                    part.Effect = effectMapping[part.Effect];
                }
            }
        }
    }
}
