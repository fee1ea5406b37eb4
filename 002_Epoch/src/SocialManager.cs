/*
 * Routes social-media requests to one shared Android game-services object, so callers name a
 * medium but only GameServices reaches a backend. Init, login, logout and every state check
 * delegate to that same gameServices instance.
 */
using UnityEngine;
using System;

public class SocialManager {

    public GSObject gameServices = new Android_GameServices();

    /// <summary>
    /// The media argument is not consulted; the photo always comes from gameServices.
    /// </summary>
    public Texture2D profilePhotoTemp(SocialMediaName media) {
        return gameServices.profilePhoto;
    }

    public ServiceUserProfile serviceProfile(SocialMediaName media) {
        return gameServices.profile;
    }

    public void Init() {
        gameServices.Init();
    }

    public void OnSocialEnabled() {}

    public void OnSocialDisabled() {}
    
    public bool isLoggedIn(SocialMediaName _media) {

        // Any medium other than GameServices reports false, even when game services is signed in.
        return _media == SocialMediaName.GameServices && isGSLoggedIn;

    }

    public bool isServiceLoggedIn {
        get {
            return isGSLoggedIn;
        }
    }

    public bool isGSLoggedIn {
        get {
            return gameServices.IsUserLoggedIn();
        }
    }

    public void Login(SocialMediaName media, Action action = null) {

        if (media == SocialMediaName.GameServices) {
            // When already signed in, the logged-in handler runs again instead of a new sign-in.
            if (gameServices.IsUserLoggedIn()) {
                gameServices.OnLoggedIn();
                return;
            } else {
                gameServices.Login();
            }
        }
    }

    public bool isLoginFinished(SocialMediaName media) {
        // Other media count as finished at once, since no login is started for them.
        if (media != SocialMediaName.GameServices) {
            return true;
        } else {
            return gameServices.isLoginFinished;
        }
    }

    public void Logout(SocialMediaName media) {
        if (media == SocialMediaName.GameServices) {
            gameServices.Logout();
        }

    }
}
