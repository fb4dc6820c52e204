/*
 * Shared base for line-based chain effects. Awake takes the LineRenderer and UV animator from
 * chainGO. Do stores the target list and step interval, then calls the subclass's _Do. Each
 * unpaused update advances the UV animation by one frame, and clearing the hero action drops the
 * target list.
 */
using UnityEngine;
    using System.Collections.Generic;

    public abstract class ChainBase : MoveEffect
    {

        /// <summary>
        /// chain对象
        /// </summary>
        public GameObject chainGO;

        protected LineRenderer line;
        protected List<Hero> _targets;
        protected UVAnimCtrl _uvCtrl;

        protected abstract void _Do();

        /// <summary>
        /// 锁链消失时间 seconds
        /// </summary>
        protected float _interval = 0.2f;
        private void Awake()
        {
            line = chainGO.GetComponent<LineRenderer>();
            _uvCtrl = chainGO.GetComponent<UVAnimCtrl>();
            _uvCtrl.isEnable = false;
        }
        public void Do( List<Hero> targets, float interval = 0.2f)
        {
            // The list is kept by reference, not copied, and subclasses such as ChainHome add to
            // it.
            _targets = targets;
            _interval = interval;
            _Do();
        }

        protected override void _OnUpdate()
        {
            if (_uvCtrl != null)
            {
                _uvCtrl.UpdateFrame();
            }
        }

        protected override void _OnHeroActionClear()
        {
            _targets = null;
            base._OnHeroActionClear();
        }
    }
