/*
 * Fades a GameObject tree by rewriting only the alpha of each tk2d sprite, tk2d text mesh and
 * GeneratedMesh found under it. The constructor and UpdateChilds build those lists by walking the
 * tree, and AddChild and RemoveChild adjust them. SetAlpha applies one value to every listed item
 * and stores it as the current alpha. FadeIn and FadeOut replace any fade still queued with a new
 * run of SetAlpha steps on this object's own TaskExecutor, followed by an optional callback.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Utilites.MeshGenerator;
using UnityEngine;

namespace Assets.Scripts.Core.Effects
{
    public class Alpha
    {
        private GameObject _clip;
        private List<tk2dBaseSprite> _spriteList = new List<tk2dBaseSprite>();
        private List<tk2dTextMesh> _textList = new List<tk2dTextMesh>();
        private List<GeneratedMesh> _meshList = new List<GeneratedMesh>();
        private double _alpha = 1.0;
        private TaskExecutor _taskExecutor = new TaskExecutor();

        public Action OnFadeOut;
        public Action OnFadeIn;


        public Alpha(GameObject clip)
        {
            _clip = clip;
            if (_clip == null) return;

            
            InitLists(_clip);
        }

        public void UpdateChilds()
        {
            _spriteList = new List<tk2dBaseSprite>();
            _textList = new List<tk2dTextMesh>();
            _meshList = new List<GeneratedMesh>();
            InitLists(_clip);
            // The current alpha is applied again so that newly found children match the rest.
            SetAlpha(_alpha);
        }

        public void AddChild(GameObject child)
        {
            // No duplicate check is made, so adding a subtree that is already listed adds its
            // items a second time.
            InitLists(child);
        }

        private void InitLists(GameObject parent)
        {
            tk2dBaseSprite sprite = parent.GetComponent<tk2dBaseSprite>();
            tk2dTextMesh textMesh = parent.GetComponent<tk2dTextMesh>();
            GeneratedMesh generatedMesh = parent.GetComponent<GeneratedMesh>();

            // Each object joins at most one list: sprite first, then text mesh, then generated
            // mesh.
            if (sprite != null)
            {
                _spriteList.Add(sprite);
            }
            else if (textMesh != null)
            {
                _textList.Add(textMesh);
            }
            else if (generatedMesh != null)
            {
                _meshList.Add(generatedMesh);
            }

            // The walk recurses into every child, so the whole subtree under parent is collected.
            foreach (Transform child in parent.transform)
            {
                InitLists(child.gameObject);
            }
        }

        public double GetCurrAlpha()
        {
            return _alpha;
        }


        public void RemoveChild(GameObject instance)
        {
            foreach (tk2dBaseSprite s in _spriteList)
            {
                if (s.gameObject.GetInstanceID() == instance.GetInstanceID())
                {
                    // Removing from the list ends the loop at once, because going on with foreach
                    // after a change would throw. Only the first match is removed, and children of
                    // instance stay listed.
                    _spriteList.Remove(s);
                    break;
                }
            }

            foreach (tk2dTextMesh s in _textList)
            {
                if (s.gameObject.GetInstanceID() == instance.GetInstanceID())
                {
                    _textList.Remove(s);
                    break;
                }
            }

            foreach (GeneratedMesh s in _meshList)
            {
                if (s.gameObject.GetInstanceID() == instance.GetInstanceID())
                {
                    _meshList.Remove(s);
                    break;
                }
            }
        }

        public void SetAlpha(double alpha)
        {
            // The value is stored before it is applied, so GetCurrAlpha and later fades start from
            // it.
            _alpha = alpha;
            Color color = new Color();

            foreach (tk2dBaseSprite s in _spriteList)
            {
                if (s == null) continue;
                color = s.color;
                s.color = new Color(color.r, color.g, color.b, (float)alpha);
            }
            foreach (GeneratedMesh e in _meshList)
            {
                if (e == null) continue;
                color = e.ColorVerts;
                e.ColorVerts = new Color(color.r, color.g, color.b, (float)alpha);
            }
            foreach (tk2dTextMesh s in _textList)
            {
                if (s == null) continue;
                color = s.color;
                s.color = new Color(color.r, color.g, color.b, (float)alpha);
                // Text meshes need Commit to rebuild with the new colour.
                s.Commit();
            }
        }

        public void FadeIn(double finishAlpha, int frames = 10, bool zero = true, int delay = 0)
        {
            // With zero set, the fade always starts from fully transparent and ignores the current
            // alpha.
            if (zero) SetAlpha(0);
            // Exact double comparison: a target equal to the current alpha queues nothing, and the
            // callback does not fire.
            if (finishAlpha == _alpha) return;

            // Clears any fade still queued so that two fades do not mix.
            _taskExecutor.Clean();

            // For example, from 0 to 1 over 10 frames the step is 0.1, and the queued values are
            // 0.1, 0.2, and so on up to 1.0. A frames value of 0 queues no steps.
            double stepAlpha = (finishAlpha - _alpha) / frames;

            // Queues delay + 1 tasks that hold the starting alpha, so delay 0 still adds one hold
            // before the first step.
            for (int i = 0; i <= delay; i++)
            {
                _taskExecutor.AddInstantTask(
                    new TaskAction(SetAlpha, _alpha),
                    doDebug: false);
            }

            for (int i = 1; i <= frames; i++)
            {
                _taskExecutor.AddInstantTask(
                    new TaskAction(SetAlpha, _alpha + (stepAlpha * i)),
                    doDebug: false);
            }

            // The callback is read now, so a handler assigned after the call is not queued.
            if (OnFadeIn != null)
            {
                _taskExecutor.AddInstantTask(
                    new TaskAction(OnFadeIn),
                    doDebug: false);
            }
        }

        public void FadeOut(double finishAlpha, int frames = 10, int delay = 0)
        {
            // Unlike FadeIn, no reset to zero happens here, and the same steps work in either
            // direction.
            if (finishAlpha == _alpha) return;

            _taskExecutor.Clean();

            double stepAlpha = (finishAlpha - _alpha) / frames;

            for (int i = 0; i <= delay; i++)
            {
                _taskExecutor.AddInstantTask(
                    new TaskAction(SetAlpha, _alpha),
                    doDebug: false);
            }

            for (int i = 1; i <= frames; i++)
            {
                _taskExecutor.AddInstantTask(
                    new TaskAction(SetAlpha, _alpha + (stepAlpha * i)),
                    doDebug: false);
            }

            if (OnFadeOut != null)
            {
                _taskExecutor.AddInstantTask(
                    new TaskAction(OnFadeOut),
                    doDebug: false);
            }
        }

        public void Destruct()
        {
            // Restores full opacity on every listed item before the executor is torn down.
            SetAlpha(1);
            _clip = null;
            if (_taskExecutor != null) _taskExecutor.Destruct();
            _taskExecutor = null;
        }

        public void SetActive(bool value)
        {
            GOManager.SetActive(_clip, value);
        }
    }
}
