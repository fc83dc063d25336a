using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;


/*
Este script se usa para que un personaje vaya siguiendo los puntos que compone un path

El path se añade como transform simple, y se forma con varios hijos, uno por cada punto del recorrido
Al llegar a cada punto se ejecuta su MAUExecutePathPoint, si lo tiene, y el movimiento lo hace el MAUNonPlayer
*/

public class MAUExecutePath : MonoBehaviour
{
    MAUNonPlayer nonPlayer;
    NavMeshAgent nonPlayerAgent;
    MAUPath currentPath;
    Coroutine currentCoroutine;
    public EventTrigger.TriggerEvent onPathCompleted;

    /// <summary>
    /// Clase para tratar los points de los patrs
    /// </summary>
    class MAUPath
    {
        Transform[] points;
        int currentPoint = 0;

        /// <summary>
        /// Lectura de los puntos del path
        /// </summary>
        public MAUPath(Transform path)
        {
            this.points = new Transform[path.childCount];

            for (int i = 0; i < path.childCount; i++)
            {
                points[i] = path.GetChild(i).transform;
            }
        }

        public int PathLength { get { return points.Length; } }
        /// <summary>
        /// Null once the index has passed the last point.
        /// </summary>
        public Transform CurrentPoint { get { return (currentPoint >= PathLength) ? null : points[currentPoint]; } }
        public bool IsFinished { get { return (currentPoint >= PathLength); } }
        public Transform NextPoint()
        {
            // For an empty path nothing advances and null is returned.
            if(points.Length == 0)
                return null;

            if (!IsFinished)
                currentPoint++;

            return CurrentPoint;
        }
    }

    void Awake()
    {
        nonPlayer = GetComponent<MAUNonPlayer>();
        nonPlayerAgent = GetComponent<NavMeshAgent>();

        if (nonPlayer == null)
            enabled = false;
    }

    void OnDestroy()
    {
        if (currentCoroutine != null)
        {
            StopCoroutine("PathCoroutine");
            currentCoroutine = null;
        }
    }
    /// <summary>
    /// Ejecutar el path comprobando si el personaje tiene que colocarse en el primer punto o no
    /// </summary>
    public void ExecutePath(Transform path, bool forceFirstPoint = false)
    {
        if (nonPlayer == null)
        {
            enabled = false;
            return;
        }

        currentPath = new MAUPath(path);

        if (forceFirstPoint)
        {
            // Agent and controller are disabled while the object is teleported, because an enabled
            // NavMeshAgent would keep the object at its own position.
            nonPlayer.enabled = false;
            nonPlayerAgent.enabled = false;

            // With forceFirstPoint the path needs at least one child, since CurrentPoint is read
            // here.
            nonPlayerAgent.transform.position = currentPath.CurrentPoint.position;
            nonPlayerAgent.transform.rotation = currentPath.CurrentPoint.rotation;

            nonPlayerAgent.enabled = true;
            nonPlayer.enabled = true;

            // The first point counts as reached at once. Advancing afterwards makes the coroutine
            // walk toward the second point.
            ExecuteCurrentPointOnArrive();
            currentPath.NextPoint();
        }         

        currentCoroutine = StartCoroutine(PathCoroutine());
    }

    /// <summary>
    /// Carga la coroutine con el siguiente punto, solo hace algo si el path existe
    /// </summary>
    IEnumerator PathCoroutine()
    {
        if (currentPath == null)
            yield break;

        while (!currentPath.IsFinished)
        {
            // A point's arrive event fires only after the move to it has completed.
            yield return StartCoroutine(nonPlayer.MoveTo_Coroutine(currentPath.CurrentPoint.position));
            
            ExecuteCurrentPointOnArrive();
            currentPath.NextPoint();
        }

        if (onPathCompleted != null)
            onPathCompleted.Invoke(null);

        currentCoroutine = null;
    }
    /// <summary>
    /// Si existe componente MAUExecutePathPoint ejecuta su evento de llegada
    /// </summary>
    void ExecuteCurrentPointOnArrive()
    {
        if (currentPath == null)
            return;

        if (currentPath.CurrentPoint == null)
            return;

        MAUExecutePathPoint exPathPoint = currentPath.CurrentPoint.GetComponent<MAUExecutePathPoint>();

        if (exPathPoint != null)
            exPathPoint.OnArrive();        
    }
}
