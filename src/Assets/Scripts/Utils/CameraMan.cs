/*
 * Drives a group of cameras as one. Position changes run as an iTween MoveTo on each camera. Size
 * changes run through a ChangeValueFunction on this object, which writes every tweened value to
 * all cameras. Move, Zoom and MoveAndZoom each build a TaskChainService queue: first a task that
 * starts the tween, tagged with the same interval, then a task that calls the optional completion.
 * Initialize must run first, because the camera list is null until then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using GameKit;

/// <summary>
/// カメラの挙動を制御するクラス
/// </summary>
public class CameraMan : MonoBehaviour
{
    List<Camera> gameCameras;

    public void Initialize(List<Camera> gameCameras)
    {
        // Keeps the caller's list, so AddGameCamera also appends to that list.
        this.gameCameras = gameCameras;
    }

    public void AddGameCamera(Camera gameCamera)
    {
        this.gameCameras.Add(gameCamera);
    }

    public void Move(Vector3 to, float interval, iTween.EaseType easeType = iTween.EaseType.linear, Action completion = null)
    {
        var queue = Service<TaskChainService>.SharedInstance.TaskQueue();
        queue.Add(()=> {
            this.move(to, interval, easeType);
        }, interval);

        queue.Add(()=>{
            if(completion != null)
                completion();
        }, 0.0f);

        Service<TaskChainService>.SharedInstance.DoTaskChain(queue);
    }

    public void Zoom(float size, float interval, iTween.EaseType easeType = iTween.EaseType.linear, Action completion = null)
    {
        var queue = Service<TaskChainService>.SharedInstance.TaskQueue();
        queue.Add(()=> {
            this.zoom(size, interval, easeType);
        }, interval);

        queue.Add(()=>{
            if(completion != null)
                completion();
        }, 0.0f);

        Service<TaskChainService>.SharedInstance.DoTaskChain(queue);
    }

    public void MoveAndZoom(Vector3 to, float size, float interval, iTween.EaseType easeType = iTween.EaseType.linear, Action completion = null)
    {
        var queue = Service<TaskChainService>.SharedInstance.TaskQueue();
        queue.Add(()=> {
            this.move(to, interval, easeType);
            this.zoom(size, interval, easeType);
        }, interval);

        queue.Add(()=>{
            if(completion != null)
                completion();
        }, 0.0f);

        Service<TaskChainService>.SharedInstance.DoTaskChain(queue);
    }

    protected void move(Vector3 to, float interval, iTween.EaseType easeType = iTween.EaseType.linear)
    {
        Hashtable ht = new Hashtable();
        ht.Add("position", to);
        // islocal makes the target a local position relative to each camera's parent.
        ht.Add("islocal", true);
        ht.Add("time", interval);
        ht.Add("easeType", easeType);

        foreach(var camera in this.gameCameras)
        {
            // In Unity, destroyed cameras compare equal to null, so they are skipped here.
            if (camera != null)
            {
                iTween.MoveTo(camera.gameObject, ht);
            }
        }
    }

    protected void zoom(float size, float interval, iTween.EaseType easeType = iTween.EaseType.linear)
    {
        // The zoom starts from the first camera's current size, so an empty camera list throws
        // ArgumentOutOfRangeException here.
        ChangeValueFunction changeValueFunction = ComponentUtil.GetComponent<ChangeValueFunction>(this.gameObject);
        changeValueFunction.Initialize(
            this.gameCameras[0].orthographicSize,
            size,
            interval,
            easeType,
            (_value)=> {
                this.setZoom(_value);
            }
        );
    }

    protected void setPosition(Vector3 position)
    {
        foreach (var camera in this.gameCameras)
        {
            if (camera != null)
            {
                GameKit.PositionUtil.LocalPositionAtXY(camera.gameObject, position.x, position.y);
            }
        }
    }

    protected void setZoom(float value)
    {
        foreach (var camera in this.gameCameras)
        {
            if (camera != null)
            {
                // Every live camera gets the same value, so cameras that started at different
                // sizes end up in step.
                camera.orthographicSize = value;
            }
        }
    }
}
