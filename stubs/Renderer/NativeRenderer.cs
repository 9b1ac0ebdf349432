// Stand-in for the native Direct3D renderer that AssetViewer's Renderer drives: NativeRenderer,
// Camera, ShaderVariant, InputDataFormatDB, Model, MSF.InputActionInfo and the window handle type.
// It is not a renderer. It has no Direct3D device and draws nothing: it keeps the state the managed
// side sets and reads back (camera, shader variant, loaded pipelines and input formats, the previewed
// model, frame count) so that the project's code runs. A model is read only as far as its bytes allow:
// one LOD with one mesh, whose vertex count is the byte count over a 32-byte vertex.
// Native memory comes from the process heap; objects with lists keep them in a managed object held
// through a GCHandle.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// The window handle (HWND) the device is created for.
/// </summary>
public struct HWND__
{
   public int unused;
}

/// <summary>
/// The shader variants the renderer draws a preview with.
/// </summary>
public enum ShaderVariant
{
   Shaded,
   Wireframe,
   Normals
}

public unsafe struct Camera
{
   public enum Mode
   {
      Orbit,
      Fly
   }

   public Mode GetMode()
   {
      return m_mode;
   }

   public void SetMode(Mode mode)
   {
      m_mode = mode;
   }

   /// <summary>
   /// dx, dy: mouse movement in pixels; dz: wheel delta (120 a notch). Orbit turns around the target
   /// and the wheel moves nearer or further; Fly turns the view and the wheel moves along it.
   /// </summary>
   public void HandleMouseInput(float dx, float dy, float dz)
   {
      m_yaw += dx * 0.01f;
      m_pitch = Math.Max(-1.5f, Math.Min(1.5f, m_pitch + dy * 0.01f));

      if (m_mode == Mode.Orbit)
      {
         m_distance = Math.Max(0.1f, m_distance * (1.0f - dz / 1200.0f));
      }
      else
      {
         float step = dz / 120.0f;
         m_x += step * (float)(Math.Cos(m_pitch) * Math.Sin(m_yaw));
         m_y += step * (float)Math.Sin(m_pitch);
         m_z += step * (float)(Math.Cos(m_pitch) * Math.Cos(m_yaw));
      }
   }

   internal void Reset()
   {
      m_mode = Mode.Orbit;
      m_yaw = 0.0f;
      m_pitch = 0.0f;
      m_distance = 10.0f;
      m_x = m_y = m_z = 0.0f;
   }

   private Mode m_mode;
   private float m_yaw;
   private float m_pitch;
   private float m_distance;
   private float m_x, m_y, m_z;
}

public unsafe struct Model
{
   public enum Visibility
   {
      Hidden,
      Visible,
      Mixed
   }

   private const uint VertexSize = 32;

   /// <summary>
   /// Reads a model from its file's bytes. Null when there are none.
   /// </summary>
   public static Model* Load(byte* pData, uint uSize)
   {
      if (pData == null || uSize == 0)
      {
         return null;
      }

      var data = new ModelData();
      var lod = new List<MeshData>();
      lod.Add(new MeshData { Name = Marshal.StringToHGlobalUni("Mesh 0"), VertexCount = uSize / VertexSize, Visible = true });
      lod[0].FaceCount = lod[0].VertexCount / 3;
      data.LODs.Add(lod);

      Model* pModel = (Model*)Marshal.AllocHGlobal(sizeof(Model));
      pModel->m_data = GCHandle.ToIntPtr(GCHandle.Alloc(data));
      return pModel;
   }

   public static void Destroy(Model* pModel)
   {
      GCHandle handle = GCHandle.FromIntPtr(pModel->m_data);
      var data = (ModelData)handle.Target;
      foreach (var lod in data.LODs)
      {
         foreach (var mesh in lod)
         {
            Marshal.FreeHGlobal(mesh.Name);
         }
      }
      foreach (var name in data.MaterialNames)
      {
         Marshal.FreeHGlobal(name);
      }
      handle.Free();
      Marshal.FreeHGlobal((IntPtr)pModel);
   }

   public uint GetLODCount() { return (uint)Data.LODs.Count; }

   public float GetLODNumber(uint uLOD) { return uLOD; }

   public uint GetLODMeshCount(uint uLOD) { return (uint)Data.LODs[(int)uLOD].Count; }

   public char* GetLODMeshName(uint uLOD, uint uMesh) { return (char*)Mesh(uLOD, uMesh).Name; }

   public uint GetLODMeshMaterialIndex(uint uLOD, uint uMesh) { return Mesh(uLOD, uMesh).MaterialIndex; }

   public uint GetLODMeshVertexCount(uint uLOD, uint uMesh) { return Mesh(uLOD, uMesh).VertexCount; }

   public uint GetLODMeshFaceCount(uint uLOD, uint uMesh) { return Mesh(uLOD, uMesh).FaceCount; }

   public bool GetLODMeshVisibility(uint uLOD, uint uMesh) { return Mesh(uLOD, uMesh).Visible; }

   public void SetLODMeshVisibility(uint uLOD, uint uMesh, bool bVisible) { Mesh(uLOD, uMesh).Visible = bVisible; }

   public Visibility GetLODVisibility(uint uLOD)
   {
      int visible = Data.LODs[(int)uLOD].FindAll(x => x.Visible).Count;
      if (visible == 0)
      {
         return Visibility.Hidden;
      }
      return visible == Data.LODs[(int)uLOD].Count ? Visibility.Visible : Visibility.Mixed;
   }

   public void SetLODVisibility(uint uLOD, bool bVisible)
   {
      foreach (var mesh in Data.LODs[(int)uLOD])
      {
         mesh.Visible = bVisible;
      }
   }

   /// <summary>
   /// The model's material names. The stand-in reads none from the bytes: a material set by name adds
   /// the name, and the meshes use the first.
   /// </summary>
   public char* GetMaterialName(uint uMaterial)
   {
      return uMaterial < Data.MaterialNames.Count ? (char*)Data.MaterialNames[(int)uMaterial] : (char*)s_emptyName;
   }

   /// <summary>
   /// Puts a material (and the shader pipeline it names) on the model's material of that name.
   /// </summary>
   public void SetMaterial(char* modelMaterialName, Guid materialId, Guid shaderPipelineId)
   {
      string name = new string(modelMaterialName);
      int index = Data.MaterialNames.FindIndex(x => Marshal.PtrToStringUni(x) == name);
      if (index < 0)
      {
         index = Data.MaterialNames.Count;
         Data.MaterialNames.Add(Marshal.StringToHGlobalUni(name));
      }
      Data.Materials[index] = new KeyValuePair<Guid, Guid>(materialId, shaderPipelineId);
   }

   private ModelData Data
   {
      get { return (ModelData)GCHandle.FromIntPtr(m_data).Target; }
   }

   private MeshData Mesh(uint uLOD, uint uMesh)
   {
      return Data.LODs[(int)uLOD][(int)uMesh];
   }

   private class ModelData
   {
      public List<List<MeshData>> LODs = new List<List<MeshData>>();
      public List<IntPtr> MaterialNames = new List<IntPtr>();
      public Dictionary<int, KeyValuePair<Guid, Guid>> Materials = new Dictionary<int, KeyValuePair<Guid, Guid>>();
   }

   private class MeshData
   {
      public IntPtr Name;
      public uint MaterialIndex;
      public uint VertexCount;
      public uint FaceCount;
      public bool Visible;
   }

   private static readonly IntPtr s_emptyName = Marshal.StringToHGlobalUni("");

   private IntPtr m_data;
}

/// <summary>
/// The vertex and instance data formats the shader pipelines read, one database for the process,
/// counted by GetInstance / ReleaseInstance.
/// </summary>
public unsafe struct InputDataFormatDB
{
   public static int GetInstance()
   {
      lock (s_formats)
      {
         ++s_refCount;
      }
      return 0;
   }

   public static void ReleaseInstance()
   {
      lock (s_formats)
      {
         if (s_refCount > 0 && --s_refCount == 0)
         {
            s_formats.Clear();
         }
      }
   }

   public static void AddInputDataFormat(Guid formatId, uint uDescriptionCount)
   {
      lock (s_formats)
      {
         s_formats[formatId] = uDescriptionCount;
      }
   }

   private static int s_refCount;
   private static readonly Dictionary<Guid, uint> s_formats = new Dictionary<Guid, uint>();
}

public unsafe struct NativeRenderer
{
   public static NativeRenderer* Create()
   {
      NativeRenderer* pRenderer = (NativeRenderer*)Marshal.AllocHGlobal(sizeof(NativeRenderer));
      *pRenderer = new NativeRenderer();
      pRenderer->m_camera.Reset();
      pRenderer->m_pipelines = GCHandle.ToIntPtr(GCHandle.Alloc(new Dictionary<Guid, List<KeyValuePair<Guid, Guid>>>()));
      return pRenderer;
   }

   public static void Destroy(NativeRenderer* pRenderer)
   {
      pRenderer->ClearPreview();
      GCHandle.FromIntPtr(pRenderer->m_pipelines).Free();
      Marshal.FreeHGlobal((IntPtr)pRenderer);
   }

   /// <summary>
   /// Sets the device up for a window, or (null) for drawing off screen. Returns an HRESULT.
   /// </summary>
   public int Initialize(HWND__* hwnd)
   {
      m_hwnd = hwnd;
      return 0;
   }

   public Camera* GetCamera()
   {
      fixed (Camera* pCamera = &m_camera)
      {
         // The renderer lives in unmovable native memory, so the camera's address stays valid.
         return pCamera;
      }
   }

   public ShaderVariant GetActiveShaderVariant()
   {
      return m_activeShaderVariant;
   }

   public void SetActiveShaderVariant(ShaderVariant variant)
   {
      m_activeShaderVariant = variant;
   }

   /// <summary>
   /// A shader pipeline, with the vertex and instance formats each of its inputs reads.
   /// </summary>
   public void AddShaderPipeline(Guid pipelineId, Guid vertexFormat, Guid instanceFormat)
   {
      var pipelines = Pipelines;
      if (!pipelines.ContainsKey(pipelineId))
      {
         pipelines[pipelineId] = new List<KeyValuePair<Guid, Guid>>();
      }
      pipelines[pipelineId].Add(new KeyValuePair<Guid, Guid>(vertexFormat, instanceFormat));
   }

   /// <summary>
   /// Takes the model over; it is destroyed by ClearPreview or the next SetPreview.
   /// </summary>
   public void SetPreview(Model* pModel)
   {
      ClearPreview();
      m_pPreview = pModel;
   }

   public void ClearPreview()
   {
      if (m_pPreview != null)
      {
         Model.Destroy(m_pPreview);
      }
      m_pPreview = null;
   }

   /// <summary>
   /// Draws a frame into the back buffer. The stand-in draws nothing; it counts the frame.
   /// </summary>
   public int Render(float fElapsedSeconds)
   {
      m_time += fElapsedSeconds;
      ++m_frameCount;
      return 0;
   }

   /// <summary>
   /// The IDirect3DSurface9 drawn into. The stand-in has no device, so none (null).
   /// </summary>
   public void* GetBackBuffer()
   {
      return null;
   }

   private Dictionary<Guid, List<KeyValuePair<Guid, Guid>>> Pipelines
   {
      get { return (Dictionary<Guid, List<KeyValuePair<Guid, Guid>>>)GCHandle.FromIntPtr(m_pipelines).Target; }
   }

   private Camera m_camera;
   private ShaderVariant m_activeShaderVariant;
   private Model* m_pPreview;
   private HWND__* m_hwnd;
   private uint m_frameCount;
   private float m_time;
   private IntPtr m_pipelines;
}

namespace MSF
{
   /// <summary>
   /// What an input action shows: its tooltip and the cursor (InputActionObject._CursorType's values).
   /// </summary>
   public unsafe struct InputActionInfo
   {
      public char* Tooltip;
      public int Cursor;
   }
}
