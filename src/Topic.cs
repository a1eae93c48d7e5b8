/*
 * Defines the lesson content tree that the topic XML is deserialized into: a topic holds lessons,
 * a lesson holds parts, a part holds steps and default actions, and a step holds its actions. Each
 * Clone builds new lists and clones every child into them, so a cloned topic shares no list or
 * node object with its source. Strings are copied by reference, which makes no difference because
 * strings are immutable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class Topic : System.ICloneable{
    public struct TopicData {
        public string title;
        public List<Lesson> lessons;
    }
    
    /// <summary>
    /// Held as a public field rather than a property, so Clone can set newTopic.data.title and
    /// data.lessons directly on the struct stored inside the object.
    /// </summary>
    public TopicData data;
    public Topic()
    {

    }
    public System.Object Clone()
    {
        Topic newTopic = new Topic();
        newTopic.data.title = this.data.title;
        newTopic.data.lessons = new List<Lesson>();
        // Each list walked by these Clone methods must be non-null; a null lessons, parts, steps,
        // actions or defaultActions list makes the matching foreach throw.
        foreach (Lesson lesson in this.data.lessons)
        {
            newTopic.data.lessons.Add((Lesson)lesson.Clone());
        }
        return newTopic;
    }
}


public class Lesson: System.ICloneable{
    public string title;
    public List<Part> parts;
    public Lesson(){ }
    public System.Object Clone()
    {
        Lesson newLesson = new Lesson();
        newLesson.title = this.title;
        newLesson.parts = new List<Part>();
        foreach(Part part in this.parts)
        {
            newLesson.parts.Add((Part)part.Clone());
        }
        return newLesson;
    }
}

public class Part: System.ICloneable{
    public string title;
    public List<Step> steps;
    public List<Action> defaultActions;
    
    public Part(){}

    public System.Object Clone()
    {
        Part newPart = new Part();
        newPart.title = this.title;
        newPart.steps = new List<Step>();
        // Both lists are rebuilt even when the source lists are empty, so the clone always gets
        // its own list instances.
        newPart.defaultActions = new List<Action>();

        foreach(Step step in this.steps)
        {
            newPart.steps.Add((Step)step.Clone());
        }
        foreach(Action action in this.defaultActions)
        {
            newPart.defaultActions.Add((Action)action.Clone());
        }

        return newPart;
    }
}

public class Step: System.ICloneable{
    public string title;
    public string text;
    public string observation;
    public List<Action> actions;

    public Step(){}

    public System.Object Clone()
    {
        Step newStep = new Step();
        newStep.title = this.title;
        newStep.text = this.text;
        newStep.observation = this.observation;
        newStep.actions = new List<Action>();

        foreach(Action action in this.actions)
        {
            newStep.actions.Add((Action)action.Clone());
        }
        return newStep;
    }
}

public class Action: System.ICloneable{
    public string type;
    public string target;

    public Action(){}

    public System.Object Clone()
    {
        Action newAction = new Action();
        newAction.type = this.type;
        newAction.target = this.target;

        return newAction;
    }
}
