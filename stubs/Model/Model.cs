// Stand-in for Sce.PlayStation.HighLevel.Model: programs and parameters keep what is set on them; a model
// loads nothing (no bones, motions, materials or textures) and draws nothing. Its enums are the game's own
// copies in src/Sce/PlayStation/HighLevel/Model/.
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace Sce.PlayStation.HighLevel.Model
{
	public class BasicProgram : IDisposable
	{
		public BasicParameters Parameters = new BasicParameters();
		public void Dispose() { }
	}

	public class BasicParameters
	{
		int lightCount;
		public BasicParameters() { }
		public BasicParameters(BasicParameters src) { lightCount = src.lightCount; }
		public void Enable(BasicEnableMode mode, bool on) { }
		public void SetLightCount(int count) { lightCount = count; }
		public int GetLightCount() { return lightCount; }
		public void SetLightAmbient(ref Vector3 color) { }
		public void SetLightDirection(int index, ref Vector3 dir) { }
		public void SetLightDiffuse(int index, ref Vector3 color) { }
		public void SetProjectionMatrix(ref Matrix4 m) { }
		public void SetViewMatrix(ref Matrix4 m) { }
	}

	public class BasicModel : IDisposable
	{
		public BasicMotion[] Motions = new BasicMotion[0];
		public BasicBone[] Bones = new BasicBone[0];
		public BasicMaterial[] Materials = new BasicMaterial[0];
		public BasicTexture[] Textures = new BasicTexture[0];
		public int CurrentMotion;
		public BasicModel(string path, int index) { }
		public BasicModel(BasicModel src) { }
		public void Update() { }
		/// <summary>
		/// Only the index is kept: the delay is ignored and Animate moves no bone, so a change of
		/// motion happens at once and nothing plays, where the SDK blends into the new motion over
		/// the delay.
		/// </summary>
		public void SetCurrentMotion(int index, float delay) { CurrentMotion = index; }
		public void Animate(float step) { }
		public void SetWorldMatrix(ref Matrix4 m) { }
		public BasicBone FindBone(string name) { return null; }
		public int FindBoneIndex(string name) { return -1; }
		public void Draw(GraphicsContext g, BasicProgram program, int pass) { }
		public void Dispose() { }
	}

	public class BasicMotion
	{
		public float FrameRate, FrameEnd;
	}

	public class BasicBone
	{
		public string Name;
		public int ParentBone, Visibility;
		public Quaternion Rotation;
		public Vector3 Scaling, Translation;
		public Matrix4 WorldMatrix;
	}

	public class BasicMaterial
	{
		public bool BlendEnable;
		public uint PassMask;
	}

	public class BasicTexture
	{
		public Texture Texture;
		public string FileName;
	}
}
