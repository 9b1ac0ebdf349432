/*
 * Wraps native model and input-action data in managed objects for property grids and bindings. An
 * LODObject builds one MeshObject per mesh of its level of detail. Both classes read every value
 * straight from the native model on each get, so nothing is cached. Visibility changes flow both
 * ways: setting a mesh makes its parent LOD raise a change for the combined value, and setting the
 * LOD makes every child mesh raise its own change. InputActionObject exposes a native input
 * action's tooltip and cursor.
 */
using System;
using System.ComponentModel;

namespace AlneRa
{
   public abstract unsafe class InputActionObject
   {
      /// <summary>
      /// Values are cast straight from the native cursor field, so this declaration order must keep
      /// matching the native numbering, with Invalid at 0.
      /// </summary>
      public enum _CursorType : int
      {
         Invalid,
         None,
         Normal,
         UpArrow,
         DownArrow,
         LeftArrow,
         RightArrow,
         Hand,
         Crosshair,
         Grab,
         UpRightArrow,
         DownRightArrow,
         UpLeftArrow,
         DownLeftArrow,
         OpenHand,
         Directions,
         Eye,
         Move_Eye
      }

      public string Tooltip
      {
         get
         {
            // Copies the null-terminated native text into a new string on every read.
            return new string(m_pInputActionInfo->Tooltip);
         }
      }

      public _CursorType CursorType
      {
         get
         {
            return (_CursorType)m_pInputActionInfo->Cursor;
         }
      }

      internal InputActionObject(MSF.InputActionInfo* pInputActionInfo)
      {
         m_pInputActionInfo = pInputActionInfo;
      }

      /// <summary>
      /// This class never frees it, and every property read dereferences it, so the native struct
      /// must stay valid for as long as the object is used.
      /// </summary>
      protected MSF.InputActionInfo* m_pInputActionInfo;
   }

   public unsafe class MeshObject : INotifyPropertyChanged
   {
      public string Name
      {
         get
         {
            return new string(m_pModel->GetLODMeshName(m_uLOD, m_uMesh));
         }
      }

      public string MaterialName
      {
         get
         {
            return new string(m_pModel->GetMaterialName(m_pModel->GetLODMeshMaterialIndex(m_uLOD, m_uMesh)));
         }
      }

      public int VertexCount
      {
         get
         {
            return (int)m_pModel->GetLODMeshVertexCount(m_uLOD, m_uMesh);
         }
      }

      public int TriangleCount
      {
         get
         {
            return (int)m_pModel->GetLODMeshFaceCount(m_uLOD, m_uMesh);
         }
      }

      [Browsable(false)]
      public bool Visibility
      {
         get
         {
            return m_pModel->GetLODMeshVisibility(m_uLOD, m_uMesh);
         }

         set
         {
            m_pModel->SetLODMeshVisibility(m_uLOD, m_uMesh, value);
            // Hiding or showing one mesh can change the LOD's combined state, for example from
            // Visible to Mixed, so the parent raises its own Visibility change for bound views.
            m_parent.NotifyPropertyChanged("Visibility");
         }
      }

      public virtual event PropertyChangedEventHandler PropertyChanged;

      /// <summary>
      /// The indices are not checked here; LODObject's constructor passes uMesh from 0 up to the
      /// LOD's mesh count minus one.
      /// </summary>
      internal MeshObject(LODObject parent, Model* pModel, uint uLOD, uint uMesh)
      {
         m_parent = parent;
         m_pModel = pModel;
         m_uLOD = uLOD;
         m_uMesh = uMesh;
      }

      /// <summary>
      /// Internal so that LODObject can raise a mesh's change after altering all meshes natively.
      /// The handler is copied into a local first so an unsubscribe between the check and the call
      /// cannot null it.
      /// </summary>
      internal void NotifyPropertyChanged(string propertyName)
      {
         PropertyChangedEventHandler handler = PropertyChanged;
         if (handler != null)
         {
            handler(this, new PropertyChangedEventArgs(propertyName));
         }
      }

      private LODObject m_parent;
      private Model* m_pModel;
      private uint m_uLOD;
      private uint m_uMesh;
   }

   public unsafe class LODObject : INotifyPropertyChanged
   {
      public float LODNumber
      {
         get
         {
            return m_pModel->GetLODNumber(m_uLOD);
         }
      }

      [Browsable(false)]
      public System.Collections.Generic.IEnumerable<MeshObject> Meshes
      {
         get
         {
            return m_meshes;
         }
      }

      /// <summary>
      /// Exposed as a boxed nullable bool: null means the meshes are mixed, true means all are
      /// visible, and anything else reads as false. Assigning null (mixed) leaves the meshes as they
      /// are.
      /// </summary>
      [Browsable(false)]
      public ValueType Visibility
      {
         get
         {
            Model.Visibility v = m_pModel->GetLODVisibility(m_uLOD);
            switch (v)
            {
            case Model.Visibility.Mixed:
               return null;
            case Model.Visibility.Visible:
               return true;
            default:
               return false;
            }
         }

         set
         {
            if (value == null)
            {
               return;
            }

            m_pModel->SetLODVisibility(m_uLOD, (bool)value);
            // The native call changes every mesh at once, and each MeshObject reads its state from
            // the model, so each one raises its own change to refresh its bound row.
            foreach (MeshObject mesh in m_meshes)
            {
               mesh.NotifyPropertyChanged("Visibility");
            }
         }
      }

      public virtual event PropertyChangedEventHandler PropertyChanged;

      internal LODObject(Model* pModel, uint uLOD)
      {
         m_pModel = pModel;
         m_uLOD = uLOD;

         // The wrappers are built once, so Meshes hands out the same objects on every read; an LOD
         // with zero meshes yields an empty array.
         uint uMeshCount = pModel->GetLODMeshCount(uLOD);
         m_meshes = new MeshObject[uMeshCount];
         for (uint uMesh = 0; uMesh < uMeshCount; ++uMesh)
         {
            m_meshes[uMesh] = new MeshObject(this, pModel, uLOD, uMesh);
         }
      }

      internal void NotifyPropertyChanged(string propertyName)
      {
         PropertyChangedEventHandler handler = PropertyChanged;
         if (handler != null)
         {
            handler(this, new PropertyChangedEventArgs(propertyName));
         }
      }

      private Model* m_pModel;
      private uint m_uLOD;
      private MeshObject[] m_meshes;
   }
}
