/*
 * Mediator subclass with no members of its own.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;


    public class SocialMediator:Mediator
    {
    }
