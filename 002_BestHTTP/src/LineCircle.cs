/*
 * A UI Graphic that marks itself dirty every frame. On each mesh rebuild it samples points along
 * two concentric circles of radius m_Radius and m_Radius2 into the public lists circle and
 * circle2. It clears the vertex helper and adds no vertices itself. When the object has no
 * children, the rebuild returns early and leaves the lists untouched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


    public class LineCircle : Graphic
    {
        //圆的辐射大小
        public float m_Radius = 60;
        public float m_Radius2 = 70;
        //两点之间的十分之角度
        public float m_Theta = 1;

        //点集合
        public List<Vector3> circle = new List<Vector3>();

        public List<Vector3> circle2 = new List<Vector3>();
        // Use this for initialization
        void Start()
        {

        }
        void Update()
        {
            SetAllDirty();//重绘，调用OnPopulateMesh
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // m_Theta is the step in radians. A zero step would never advance the loop, so it is
            // replaced by 0.05.
            if (m_Theta == 0)
            {
                m_Theta = 0.05f;
            }

            if (transform.childCount == 0)
                return;

            Color32 color32 = color;

            vh.Clear();

            circle.Clear();
            Vector3 previousPoint = Vector3.zero;
            Vector3 firstPoint = Vector3.zero;

            // Points run from angle 0 while the angle stays below 2π; a step of 1 yields angles 0
            // through 6, which is seven points.
            for (float theta = 0; theta < 2 * Mathf.PI; theta += m_Theta)
            {
                float x = m_Radius * Mathf.Cos(theta);
                float y = m_Radius * Mathf.Sin(theta);
                Vector3 pos = new Vector3(x, y);

                if (theta == 0)
                {
                    firstPoint = pos;
                }

                previousPoint = pos;
                circle.Add(pos);
            }

            circle2.Clear();
            previousPoint = Vector3.zero;
            firstPoint = Vector3.zero;

            for (float theta = 0; theta < 2 * Mathf.PI; theta += m_Theta)
            {
                float x = m_Radius2 * Mathf.Cos(theta);
                float y = m_Radius2 * Mathf.Sin(theta);
                Vector3 pos = new Vector3(x, y);

                if (theta == 0)
                {
                    firstPoint = pos;
                }

                previousPoint = pos;

                circle2.Add(pos);
            }

        }
    }
