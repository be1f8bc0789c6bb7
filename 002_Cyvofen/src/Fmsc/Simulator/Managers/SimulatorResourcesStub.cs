using System.Collections.Generic;
using System.Linq;
using Cyvofen.Fmsc.Simulator.Memory;

namespace Cyvofen.Fmsc.Simulator.Managers
{
    //Утилитная заглушка ISimulatorResources для бOльшей части тестов.
    public class SimulatorResourcesStub : SimulatorResourcesStubTemplate
    {
        /// <summary>
        /// Тестовые запросы о резервации таймеров
        /// </summary>
        public List<TimerCreateRequest> Test_RequestedResources = new List<TimerCreateRequest>();

        /// <summary>
        /// Список прошедших запросов IncreaseTimerValue. Индексируется по типу проекта и порядковому номеру.
        /// </summary>
        public List<TimerChangeRequest> Test_IncreaseRequests = new List<TimerChangeRequest>();

        /// <summary>
        /// Список прошедших запросов ResetTimerValue. Индексируется по типу проекта и порядковому номеру.
        /// </summary>
        public List<TimerChangeRequest> Test_ResetRequests = new List<TimerChangeRequest>();


        /// <summary>
        /// Создает ресурсы для таймеров
        /// </summary>
        /// <param name="projType">Тип проекта</param>
        /// <param name="timersCount">Количество таймеров</param>
        /// <param name="timerStep">Периодичность работы таймеров</param>
        public override void CreateTimerResources(ProjectType projType, ushort timersCount, int timerStep)
        {
            // Every call is appended, so repeated initialization of one project leaves several
            // records; the tests read only the first with FirstOrDefault.
            Test_RequestedResources.Add(new TimerCreateRequest
                {
                    Test_ProjectType=projType,
                    Test_TimerCount=timersCount,
                    Test_TimerStep=timerStep,
                });
        }


        /// <summary>
        /// Увеличивает значение таймера
        /// </summary>
        /// <param name="projType">Тип проекта</param>
        /// <param name="timerNumber">Номер таймера</param>
        public override void IncreaseTimerValue(ProjectType projType, ushort timerNumber)
        {
            // One record per project and timer number; later calls only raise its count, so the
            // list length is the number of distinct timers touched.
            var existanceItem = Test_IncreaseRequests.Where(req => req.Test_ProjectType == projType
                && req.Test_TimerNumber == timerNumber).FirstOrDefault();
            if (existanceItem != null)
            {
                // TimerChangeRequest is a class, so this changes the record held in the list.
                existanceItem.Test_CallCount++;
            }
            else
            {
                Test_IncreaseRequests.Add(new TimerChangeRequest
                {
                    Test_ProjectType = projType,
                    Test_TimerNumber = timerNumber,
                    Test_CallCount = 1,
                });
            }
        }


        /// <summary>
        /// Сброс таймера
        /// </summary>
        /// <param name="projType">Тип проекта</param>
        /// <param name="timerNumber">Номер таймера</param>
        public override void ResetTimerValue(ProjectType projType, ushort timerNumber)
        {
            // Same recording scheme as IncreaseTimerValue, but in a separate list, so resets and
            // increases never count together.
            var existanceItem = Test_ResetRequests.Where(req => req.Test_ProjectType == projType
                && req.Test_TimerNumber == timerNumber).FirstOrDefault();
            if (existanceItem != null)
            {
                existanceItem.Test_CallCount++;
            }
            else
            {
                Test_ResetRequests.Add(new TimerChangeRequest
                {
                    Test_ProjectType = projType,
                    Test_TimerNumber = timerNumber,
                    Test_CallCount = 1,
                });
            }
        }


        /// <summary>
        /// Запрос на создание таймерных ресурсов
        /// </summary>
        public class TimerCreateRequest
        {
            /// <summary>
            /// Тип проекта
            /// </summary>
            public ProjectType Test_ProjectType;

            /// <summary>
            /// Количество таймеров
            /// </summary>
            public ushort Test_TimerCount;

            /// <summary>
            /// Периодичность работы таймеров
            /// </summary>
            public int Test_TimerStep;
        }


        /// <summary>
        /// Класс запросов об изменении значения таймера.
        /// </summary>
        public class TimerChangeRequest
        {
            /// <summary>
            /// Тип проекта
            /// </summary>
            public ProjectType Test_ProjectType;


            /// <summary>
            /// Номер таймера
            /// </summary>
            public ushort Test_TimerNumber;

            /// <summary>
            /// Число обращений
            /// </summary>
            public int Test_CallCount;
        }

    }
}
