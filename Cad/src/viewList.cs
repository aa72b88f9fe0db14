/*
 * Keeps a fixed number of ArrayList groups, with one selected at a time through CurrentIndex.
 * AddGM appends to the selected group and records the first added tool's name as that group's
 * name. Entry 0 of each group is read back as a CadTool and later entries as Glyph.
 */
using System;
using System.Collections;

namespace Cad
{
	[Serializable]
	public class viewList
	{
		private ArrayList[]	Elements;
		private int		mElmCount;
		private int		mCurrentIndex;

		private	string	mRootName;
		private string[]	mNames;
		private int[]		mDrawThickness;

		public viewList(int c, string n)
		{
			// A count below 1 is raised to 1, so group 0 always exists for the starting
			// CurrentIndex.
			if(c < 1) c = 1;
			mElmCount = c;

			Elements = new System.Collections.ArrayList[c];
			for(int i = 0; i < c; i++)
				Elements[i] = new System.Collections.ArrayList();
			mRootName	= n;
			mNames	= new string[c];
			mDrawThickness	= new int[c];
		}
		
		public void AddGM(CadTool m)
		{
			Elements[mCurrentIndex].Add(m);
			if(Elements[mCurrentIndex].Count == 1)
				mNames[mCurrentIndex] = m.Name;
		}

		public Glyph getElement(int idxParent, int idxChild)
		{
			// Child 0 holds the group's tool, so it returns null instead of casting it to Glyph.
			if(idxChild == 0) return null;
			return (Glyph)Elements[idxParent][idxChild];
		}

		public CadTool getElement(int idxParent)
		{
			return (CadTool)Elements[idxParent][0];
		}


		public ArrayList getElements(int idxParent)
		{
			return Elements[idxParent];
		}

		public int Count { get { return mElmCount; } }
		public int indexCount { get { return Elements[mCurrentIndex].Count; } }
		/// <summary>
		/// Must stay within 0 to Count-1, since AddGM, indexCount, Name and drawThickness all index
		/// by it.
		/// </summary>
		public int CurrentIndex { get { return mCurrentIndex; } set { mCurrentIndex = value; } }
		public string Name { get { return mNames[mCurrentIndex]; } }
		public string rootName { get { return mRootName; } }
		public int drawThickness { set { mDrawThickness[mCurrentIndex] = value; } }
	}
}
