/*
 * Lazily builds a shared table of tk2d vertex-colour shaders looked up by ShaderTypeE. The first
 * read of Instance runs Init, which looks up four shaders by the path "tk2d/" plus the enum name.
 * Any shader Shader.Find does not return is left out. GetShader then returns the stored shader, or
 * null for a type that was not found or not loaded.
 */
using UnityEngine;
using System.Collections.Generic;

using Assets.Scripts.SceneObjects.MaterialSelector;


using System.Collections.Generic;
using UnityEngine;

using Assets.Scripts.SceneObjects.MaterialSelector;

namespace Assets.Scripts.Controllers.Engine
{
    public class MaterialSelectorController
    {
        bool _isInit;
        Dictionary<ShaderTypeE, Shader> _shaderDict = new Dictionary<ShaderTypeE, Shader>();

        static MaterialSelectorController _instance = new MaterialSelectorController();
        public static MaterialSelectorController Instance
        {
            get
            {
                // _isInit is set even when some shaders were not found, so missing ones are not
                // looked up again.
                if (!_instance._isInit)
                {
                    Init();
                }
                return _instance;
            }
        }

        static void Init()
        {
            _instance.AddShaderToLibrary(ShaderTypeE.BlendVertexColor);
            _instance.AddShaderToLibrary(ShaderTypeE.AdditiveVertexColor);
            _instance.AddShaderToLibrary(ShaderTypeE.DiscardedVertexColor);
            _instance.AddShaderToLibrary(ShaderTypeE.SolidVertexColor);
            _instance._isInit = true;
        }

        /// <summary>
        /// Skips types already stored, and stores nothing when Shader.Find returns null.
        /// </summary>
        void AddShaderToLibrary(ShaderTypeE shaderType)
        {
            if (!_shaderDict.ContainsKey(shaderType))
            {
                Shader shader = Shader.Find(GetShaderPath(shaderType));
                if (shader != null)
                {
                    _shaderDict.Add(shaderType, shader);
                }
            }
        }

        public static string GetShaderPath(ShaderTypeE shaderType)
        {
            return "tk2d/" + shaderType.ToString();
        }

        /// <summary>
        /// Always reads the shared instance's table, whichever instance it is called on.
        /// </summary>
        public Shader GetShader(ShaderTypeE shader)
        {
            Shader findShader = null;
            if (_instance._shaderDict.ContainsKey(shader))
            {
                _instance._shaderDict.TryGetValue(shader, out findShader);
            }

            return findShader;
        }
    }
}
