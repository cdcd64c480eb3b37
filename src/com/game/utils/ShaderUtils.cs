/*
 * Reassigns a material's shader by name lookup, leaving it unchanged when the material has no
 * shader or the name resolves to nothing.
 */
using UnityEngine;

namespace Com.Game.Utils
{
    public class ShaderUtils
    {
        public static void RefreshShader(Material material, string shaderName)
        {
            Shader shader = material.shader;
            if (shader != null)
            {
                Shader targetShader = Shader.Find(shaderName);
                if (targetShader != null)
                {
                    material.shader = targetShader;
                }
            }
        }
    }
}
