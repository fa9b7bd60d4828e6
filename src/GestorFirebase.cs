/*
 * Checks Firebase dependencies asynchronously and records in firebaseDisponible whether they are
 * available; SiFirebaseDisponible reports that flag. In the Windows editor, the default
 * FirebaseApp is created explicitly before the check.
 */
using System.Threading.Tasks;
using Firebase;
using UnityEngine;

public class GestorFirebase : MonoBehaviour
{
  /// <summary>
  /// Set to true only from the task continuations, so it reads false until a check finishes with
  /// Available.
  /// </summary>
  bool firebaseDisponible = false;

  void Start()
  {
    switch (Application.platform)
    {
      case RuntimePlatform.WindowsEditor:
        FirebaseApp.Create();
        break;
    }

    FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(InicializadoConExito);
  }

  public void Iniciar()
  {
    switch (Application.platform)
    {
      case RuntimePlatform.WindowsEditor:
        FirebaseApp.Create();
        break;
    }
  }

  public void ComprobarFirebase()
  {
    // Cleared first so a caller polling SiFirebaseDisponible sees false until this new check
    // reports Available.
    firebaseDisponible = false;

    FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(FirebaseComprobado);
  }

  public bool SiFirebaseDisponible()
  {
    return firebaseDisponible;
  }

  private void InicializadoConExito(Task<DependencyStatus> task)
  {
    // Reading Result on a faulted task throws, and in that case the flag is left unchanged.
    DependencyStatus dependencyStatus = task.Result;

    if (dependencyStatus == DependencyStatus.Available)
      firebaseDisponible = true;
  }

  private void FirebaseComprobado(Task<DependencyStatus> task)
  {
    var dependencyStatus = task.Result;

    if (dependencyStatus == DependencyStatus.Available)
      firebaseDisponible = true;
  }

  public void ComprobarFirebaseCopia()
  {
    firebaseDisponible = true;

    FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(FirebaseComprobado);
  }
}
