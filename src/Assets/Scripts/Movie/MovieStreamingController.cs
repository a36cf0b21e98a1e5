/*
 * Plays a movie, then moves on to a chosen controller. onWillAppear reads the file name, a cancel
 * flag, the next controller's name and an optional parameter dictionary, and completes at once.
 * onAppear stops all common audio, presents a MovieTextureView and, when playback ends, switches
 * to the named controller with the stored parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class MovieStreamingController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string Filename = "filename";
        public static readonly string IsCancelable = "is_cancelable";
        public static readonly string NextControllerName = "next_controller_name";
        public static readonly string NextControllerParameter = "next_controller_parameter";
    }

    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Common";
        }
    }

    public static string PrefabName
    {
        get
        {
            return "MovieStreamingController";
        }
    }

    string filename;
    bool isCancelable;
    string nextControllerName;
    ControllerParameter nextControllerParameter;

    public override void onWillAppear(
        ControllerParameter controllerParameter,
        Action<IControllerTransitionStatus> completion)
    {
        filename = controllerParameter.GetValue<string>(ParameterKey.Filename);
        isCancelable = controllerParameter.GetValue<bool>(ParameterKey.IsCancelable);
        nextControllerName = controllerParameter.GetValue<string>(ParameterKey.NextControllerName);
        // The next parameter is built only when the key is present; otherwise the field stays null
        // and is passed to SwitchController as null.
        if (controllerParameter.ContainsKey(ParameterKey.NextControllerParameter))
        {
            nextControllerParameter = new ControllerParameter(
                controllerParameter.GetValue<IDictionary<string, object>>(ParameterKey.NextControllerParameter)
            );
        }

        completion.Invoke(ControllerTransitionStatus.Completed);
    }
    
    public override void onAppear()
    {
        // Audio is stopped before the movie view is presented.
        CommonAudioPlayer.StopAll();
        
        var v = PresentModalView<MovieTextureView>(MovieTextureView.Prefab);
        // The completion delegate is the only point where this controller leaves the screen.
        v.Play(filename, isCancelable, delegate()
        {
            AppApplication.SwitchController(nextControllerName, nextControllerParameter);
        });
    }
}
