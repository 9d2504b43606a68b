/*
 * Board for X01 scoring: parses hit names such as T20 or DB into a HitPoint, scores a hit as
 * multiplier times area, and gives the highlight shape for a hit.
 */
using UnityEngine;
using jalriNor.Excel;

public class X01Board : Board
{

        protected int areaSum = 20;
        protected int maxMul = 3;
        
        protected float[] mulDistribution = new float[] { 6.35f, 15.9f, 99.0f, 107.0f, 162.0f, 170.0f };
        /// <summary>
        /// Standard dartboard numbers clockwise from the top; an area's position here sets its
        /// highlight angle.
        /// </summary>
        protected int[] scoreSequence = new int[] { 20, 1, 18, 4, 13, 6, 10, 15, 2, 17, 3, 19, 7, 16, 8, 11, 14, 9, 12, 5 };
		
      
        /// <summary>
        /// Areas off the ring, such as 25, give -1.
        /// </summary>
        int GetIndexOfArea(int area)
        {
            for (int i = 0; i < scoreSequence.Length; i++)
            {
                if (scoreSequence[i] == area)
                {
                    return i;
                }
            }
            return -1;
        }
		
        public int GetScore(HitPoint hitPoint)
        {
            return hitPoint.mul*hitPoint.area; 
        }
        public float GetRadius()
        {
            return 0.17f;
        }

      
        public HitPoint GetConfigPoint(string s)
        {
            if (s.Equals("DB"))
            {
                return new HitPoint(25, 2);
            }
            else if (s.Equals("SB"))
            {
                return new HitPoint(25, 1);
            }

            int mul;
            // The first letter picks the multiplier and the rest is the area, e.g. T20 gives area
            // 20 times 3 and S5 gives area 5 times 1.
            if (s.StartsWith("D"))
            {
                mul = 2;
            }
            else if (s.StartsWith("T"))
            {
                mul = 3;
            }
            else
            {
                mul = 1;
            }

            int area = int.Parse(s.Substring(1, s.Length - 1));

            return new HitPoint(area, mul);
        }
		
		
		
	    /// <summary>
	    /// Returns two multiplier-dependent values, then the sector's angle and its width in
	    /// degrees.
	    /// </summary>
	    public Vector4 GetHighLight(HitPoint hp)
	    {
	        float x = 0, y = 0;
			
	        int index = GetIndexOfArea(hp.area);
	        if (index > -1)
			{
				float sectorAngle = 360f / this.areaSum;
	            // Area 1 at index 1 gives 18 × 0.5 + 90 = 99; area 5 at index 19 gives 423,
	            // wrapped to 63.
	            float position = sectorAngle * (index - 0.5f) + 90f;
	            if (position > 360)
	            {
	                position -= 360;
	            }
				switch(hp.mul)
				{
					case 1:
						x =  0.312f; y = 0.03f;
						break;
					case 2:
						x = 0.312f; y = 0.2980769f;
						break;
					case 3:
						x = 0.195f; y = 0.18f;
						break;
				}
				return new Vector4(x, y, position, sectorAngle);
			}
			else
			{
				// Areas off the ring, such as the bull 25, get a 360-degree sector at angle 0.
				if (hp.mul == 1)
				{
					return new Vector4(0.012f, 0.03f, 0, 360);
				}
				else
				{
					return new Vector4(0, 0.012f, 0, 360);
				}
			}
	    }
    }
